using System;
using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    ///     Represents a notification that a set is added to a view.
    /// </summary>
    [Serializable]
    public class ViewSetAddedNotification : ViewSetNotification
    {
        /// <summary>
        ///     Holds the row item corresponding to the added set.
        /// </summary>
        public RowItemDto NewRowItem { get; set; }
    }

    /// <summary>
    ///     Represents a notification that a set is updated in a view.
    /// </summary>
    [Serializable]
    public class ViewSetUpdatedNotification : ViewSetNotification
    {
        /// <summary>
        ///     Holds the subitems corresponding to the changed set.
        /// </summary>
        public List<RowSubitemDto> SubItems { get; set; }
    }

    /// <summary>
    ///     Represents a notification that a set is removed from a view.
    /// </summary>
    [Serializable]
    public class ViewSetRemovedNotification : ViewSetNotification
    {
    }
}
