/*
 * Back and forward navigation stacks kept as observable collections of tree nodes.
 */
using Welvidex.Opentree.Desktop.Common;
using System.Collections.ObjectModel;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    public interface IFolderNavigationHistoryViewModel : INavigationHistoryViewModel
    {
        ObservableCollection<ITreeNodeViewModel> BackHistory { get; }

        ObservableCollection<ITreeNodeViewModel> ForwardHistory { get; }
    }
}
