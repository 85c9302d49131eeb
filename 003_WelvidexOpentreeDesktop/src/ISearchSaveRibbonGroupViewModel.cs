/*
 * Search save ribbon group contract. Beyond the shared ribbon group members it adds only
 * ShowSearchCommand.
 */
using System.ComponentModel;
using System.Windows.Input;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    public interface ISearchSaveRibbonGroupViewModel : IRibbonGroupViewModel, IViewModel, INotifyPropertyChanged
    {
        ICommand ShowSearchCommand { get; }
    }
}
