/*
 * Action view model for picking a copy intent. Intents is a tree of nodes that have children,
 * while SelectedItem is typed as any tree node; Refresh is a separate command.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    public interface ISelectCopyIntentActionViewModel : IActionViewModel, IViewModel, INotifyPropertyChanged
    {
        ObservableCollection<ITreeNodeWithChildrenViewModel> Intents { get; }

        ITreeNodeViewModel SelectedItem { get; set; }

        ICommand Refresh { get; }
    }
}
