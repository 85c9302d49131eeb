/*
 * Contract for an action view model. It reports its action information and task items, whether
 * several items or auto-selection are allowed, and whether it is the final action. It also exposes
 * a Next command and an asynchronous Initialise.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    public interface IActionViewModel : IViewModel, INotifyPropertyChanged
    {
        bool SupportsMultiple { get; }

        bool AllowAutoselect { get; }

        ActionInformation ActionInformation { get; }

        IList<ActionTaskItem> Items { get; }

        bool IsFinalAction { get; }

        ICommand Next { get; }

        Task Initialise();
    }
}
