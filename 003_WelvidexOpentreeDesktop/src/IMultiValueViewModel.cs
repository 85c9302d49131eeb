/*
 * A view model for a list of keyword values. It holds an observable Values collection, a settable
 * SelectedValue, a value editor, add and delete commands, and a synchronous Initialise.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;

using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    public interface IMultiValueViewModel : IViewModel, INotifyPropertyChanged
    {
        IKeywordValueEditorViewModel ValueEditor { get; }

        IKeywordValue SelectedValue { get; set; }

        ObservableCollection<IKeywordValue> Values { get; }

        ICommand AddItem { get; }

        ICommand DeleteItem { get; }

        void Initialise();
    }
}
