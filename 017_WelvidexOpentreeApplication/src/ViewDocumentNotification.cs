using System;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    ///     Represents the base of all notifications pertaining to documents in views.
    /// </summary>
    [Serializable]
    public abstract class ViewDocumentNotification : ViewNotification
    {
        /// <summary>
        ///     Holds the document Id pertaining to the specific domain.
        /// </summary>
        public long DocumentId { get; set; }

        /// <summary>
        ///     Holds the parent type pertaining to the specific domain.
        /// </summary>
        public ObjectType ParentType { get; set; }
    }
}
