/*
 * Declares a recursive workflow item with an id, a name, a three-state check box, child items and
 * a check command. It also looks up a viable task by URI and sets the root check box state.
 */
using Welvidex.Opentree.Desktop.Common;
using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    public interface IWorkFlowItem : IViewModel
    {
        Guid Id { get; }
        bool? IsChecked { get; set; }
        string Name { get; set; }

        IList<IWorkFlowItem> Items { get; }

        ICommand IsCheckedCommand { get; }

        IWorkFlowItem GetViableTask(string uri);

        void SetRootCheckBox(bool? state);
    }
}
