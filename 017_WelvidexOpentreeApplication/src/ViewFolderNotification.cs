using System;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    ///     Represents the base of all notifications pertaining to folders in views.
    /// </summary>
    [Serializable]
    public abstract class ViewFolderNotification : ViewNotification
    {
        /// <summary>
        ///     Holds the folder Id pertaining to the specific domain.
        /// </summary>
        public long FolderId { get; set; }
    }
}
