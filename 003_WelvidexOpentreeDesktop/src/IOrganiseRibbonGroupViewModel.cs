/*
 * A ribbon group view model whose only addition to the base ribbon group contract is a read-only
 * delete command.
 */
using System.ComponentModel;
using System.Windows.Input;

using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    public interface IOrganiseRibbonGroupViewModel : IRibbonGroupViewModel, IViewModel, INotifyPropertyChanged
    {
        ICommand DeleteCommand { get; }
    }
}
