using System;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// History event recorded when an attached document is viewed. It has only the common event
    /// fields.
    /// </summary>
    public class ViewAttachedDocumentHistoryEventDto : IHistoryEvent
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
