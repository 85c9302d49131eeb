/*
 * Search location ribbon group: separate AllSubFolderCommand and CurrentFolderCommand commands,
 * plus a settable CurrentFolder flag that bindings can observe.
 */
using System.ComponentModel;
using System.Windows.Input;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    public interface ISearchLocationRibbonGroupViewModel : IRibbonGroupViewModel, IViewModel, INotifyPropertyChanged
    {
        ICommand AllSubFolderCommand { get; }

        ICommand CurrentFolderCommand { get; }

        bool CurrentFolder { get; set; }
    }
}
