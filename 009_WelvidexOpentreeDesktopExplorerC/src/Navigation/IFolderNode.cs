namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using Welvidex.Opentree.Desktop.Common;
    using Microsoft.AspNetCore.Mvc;

    /// <summary>
    /// Exposes the <see cref="FolderNode"/> class.
    /// </summary>
    public interface IFolderNode : ITreeNodeWithChildrenViewModel
    {
        /// <summary>
        /// Gets the id of the folder represented by the node.
        /// </summary>
        long InstanceId { get; }

        /// <summary>
        /// Gets or sets a value indicating whether the node is hidden or not.
        /// </summary>
        bool Hidden { get; set; }
    }
}
