using System;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// History event for a rename of a document. The old and new display names are kept so the
    /// change can be shown without reading earlier events.
    /// </summary>
    public class RenameHistoryEventDto : IHistoryEvent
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
        /// The previous Display Name of the document.
        /// </summary>
        public string OldValue { get; set; }
        /// <summary>
        /// The new Display Name of the document.
        /// </summary>
        public string NewValue { get; set; }
    }
}
