using System;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// History event for a workflow stage change. Both ids and names are kept because the names may
    /// be localized and cannot be relied on to identify a stage.
    /// </summary>
    public class UpdateDocumentStageHistoryEventDto : IHistoryEvent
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
        /// Gets or sets the unique Id of the stage that the document was in before the change.
        /// </summary>
        public Guid FromStageId { get; set; }
        /// <summary>
        /// Gets or sets the name of the stage that the document was in before the change. This <see cref="System.String"/> may
        /// be localized.
        /// </summary>
        public string FromStageName { get; set; }
        /// <summary>
        /// Gets or sets the unique Id of the stage that the document is in after the change.
        /// </summary>
        public Guid ToStageId { get; set; }
        /// <summary>
        /// Gets or sets the name of the stage that the document is in after the change. This <see cref="System.String"/> may
        /// be localized.
        /// </summary>
        public string ToStageName { get; set; }
    }
}
