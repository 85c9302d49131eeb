using System;
using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// History event for changes to a document's references. Each HistoryReference records its own
    /// UpdateType, so one event can hold mixed kinds of update.
    /// </summary>
    public class UpdateDocumentReferencesHistoryEventDto : IHistoryEvent
    {
        /// <summary>
        /// Gets or sets the Id of the document.
        /// </summary>
        public long DocumentId { get; set; }
        /// <summary>
        /// Gets or sets the date and time that the event occurred. The DateTime should be in Utc.
        /// </summary>
        public DateTime Date { get; set; }
        /// <summary>
        /// Gets or sets the id of the user that caused this event.
        /// </summary>
        public long UserId { get; set; }
        /// <summary>
        /// Gets or sets the name of the user that caused this event.
        /// </summary>
        public string UserDisplayName { get; set; }
        /// <summary>
        /// Gets or sets the references bound to the <see cref="DocumentId"/> view.
        /// </summary>
        public List<HistoryReference> References { get; set; } = new List<HistoryReference>();
    }
}
