using System;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// History event recorded when a document is recovered. It carries only the common event
    /// fields, so the event type is the sole record of what happened.
    /// </summary>
    public class RecoverDocumentHistoryEventDto : IHistoryEvent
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
    }
}
