using System;
using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    ///     Represents a notification that a document is added to a view.
    /// </summary>
    [Serializable]
    public class ViewDocumentAddedNotification : ViewDocumentNotification
    {
        /// <summary>
        ///     Holds the row item corresponding to the added document.
        /// </summary>
        public RowItemDto NewRowItem { get; set; }
    }

    /// <summary>
    ///     Represents a notification that a document is updated in a view.
    /// </summary>
    [Serializable]
    public class ViewDocumentUpdatedNotification : ViewDocumentNotification
    {
        /// <summary>
        ///     Holds the subitems corresponding to the changed document.
        /// </summary>
        public List<RowSubitemDto> SubItems { get; set; }
    }

    /// <summary>
    ///     Represents a notification that a document version has changed in a view.
    /// </summary>
    [Serializable]
    public class ViewDocumentVersionChangedNotification : ViewDocumentNotification
    {
        /// <summary>
        ///     Holds the previous version Id for the document version.
        /// </summary>
        public long PreviousVersionId { get; set; }

        /// <summary>
        ///     Holds the row item of the document's new version.
        /// </summary>
        public RowItemDto NewVersionRowItem { get; set; }
    }

    /// <summary>
    ///     Represents a notification that a document is removed from a view.
    /// </summary>
    [Serializable]
    public class ViewDocumentRemovedNotification : ViewDocumentNotification
    {
    }

    /// <summary>
    ///     Represents a notification that a document is added to a set.
    /// </summary>
    [Serializable]
    public class ViewDocumentAddedToSetNotification : ViewDocumentNotification
    {
        /// <summary>
        ///     Holds the row item corresponding to the newly added document.
        /// </summary>
        public RowItemDto NewRowItem { get; set; }

        /// <summary>
        ///     Holds the set id to which the document is being added.
        /// </summary>
        public long SetId { get; set; }
    }

    /// <summary>
    ///     Represents a notification that a document is removed from a set.
    /// </summary>
    [Serializable]
    public class ViewDocumentRemovedFromSetNotification : ViewDocumentNotification
    {
        /// <summary>
        ///     Holds the set id from which the document has been removed.
        /// </summary>
        public long SetId { get; set; }
    }
}
