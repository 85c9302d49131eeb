/*
 * Contract for a bindable view model around a SearchProperties value, exposing an editable
 * read-only flag, change notification, and three WPF commands for Enter key, lost focus and
 * selection.
 */
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using System.ComponentModel;
using System.Windows.Input;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using ICommand = System.Windows.Input.ICommand;
    public interface ISearchPropertiesViewModel : IViewModel, INotifyPropertyChanged
    {
        public bool IsReadOnly { get; set; }

        public SearchProperties Properties { get; }

        public ICommand EnterKeyCommand { get; }

        public ICommand  LostFocusCommand { get; }

        public ICommand SelectedCommand { get; }

    }
}
