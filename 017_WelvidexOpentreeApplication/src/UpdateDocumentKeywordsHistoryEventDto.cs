using System;
using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// History event listing the keywords and values set on the document. The list starts empty
    /// rather than null.
    /// </summary>
    public class UpdateDocumentKeywordsHistoryEventDto : IHistoryEvent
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
        /// Gets or sets the list of keywords and values that were set on the document
        /// </summary>
        public List<HistoryKeyword> Keywords { get; set; } = new List<HistoryKeyword>();
    }
}
