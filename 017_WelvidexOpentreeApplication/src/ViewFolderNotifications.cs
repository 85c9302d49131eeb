using System;
using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    ///     Represents a notification that a folder is added to a view.
    /// </summary>
    [Serializable]
    public class ViewFolderAddedNotification : ViewFolderNotification
    {
        /// <summary>
        ///     Holds the name of the folder.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        ///     Holds the description of the folder.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        ///     Holds the Uuid of the folder.
        /// </summary>
        public Guid Uuid { get; set; }

        /// <summary>
        ///     Gets or sets a value indiciting whether the folder is hidden.
        /// </summary>
        public bool Hidden { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether the folder has any children.
        /// </summary>
        public bool HasChildren { get; set; }
    }

    /// <summary>
    ///     Represents a notification that a folder is updated in a view.
    /// </summary>
    [Serializable]
    public class ViewFolderUpdatedNotification : ViewFolderNotification
    {
        /// <summary>
        ///     Holds the subitems corresponding to the changed folder.
        /// </summary>
        public List<RowSubitemDto> SubItems { get; set; }
    }

    /// <summary>
    ///     Represents a notification that a folder is removed from a view.
    /// </summary>
    [Serializable]
    public class ViewFolderRemovedNotification : ViewFolderNotification
    {
    }
}
