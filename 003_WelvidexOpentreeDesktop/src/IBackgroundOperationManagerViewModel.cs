/*
 * Observable contract for the background operation list. It exposes an observable collection of
 * operations, a settable selected item and a Clear command. Its methods add an operation, remove
 * an operation, or report that an operation's state has changed.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    public interface IBackgroundOperationManagerViewModel : IViewModel, INotifyPropertyChanged
    {
        ObservableCollection<IBackgroundOperationViewModel> Operations { get; }
        IBackgroundOperationViewModel SelectedItem { get; set; }

        ICommand Clear { get; }

        void AddOperation(IBackgroundOperationViewModel operation);

        void RemoveOperation(IBackgroundOperationViewModel operation);

        void StateChanged(IBackgroundOperationViewModel operation, BackgroundOperationState state);
    }
}
