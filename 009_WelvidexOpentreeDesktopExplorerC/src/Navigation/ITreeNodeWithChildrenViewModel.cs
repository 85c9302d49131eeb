using System.Collections.ObjectModel;

namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    /// A tree node that holds child nodes: the root, instances, folders, favourites and search
    /// folders. A node that has not been expanded yet holds one placeholder child.
    /// </summary>
    public interface ITreeNodeWithChildrenViewModel : ITreeNodeViewModel
    {
        ObservableCollection<ITreeNodeViewModel> Children { get; }
    }
}
