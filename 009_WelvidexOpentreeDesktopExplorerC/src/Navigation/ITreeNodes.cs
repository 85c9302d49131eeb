using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    /// <summary>
    /// The top of the navigation tree, above the instances.
    /// </summary>
    public interface IRootNode : ITreeNodeWithChildrenViewModel
    {
    }

    public interface IInstanceNode : ITreeNodeWithChildrenViewModel
    {
    }

    public interface IFavouritesRootNode : ITreeNodeWithChildrenViewModel
    {
    }

    /// <summary>
    /// Stands in for the children of a node until the node is expanded.
    /// </summary>
    public interface IPlaceholderNode : ITreeNodeViewModel
    {
    }

    public interface ISearchFolderNode : ITreeNodeWithChildrenViewModel
    {
    }

    public interface ISearchItemNode : ITreeNodeViewModel
    {
    }
}
