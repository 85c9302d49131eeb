using System;
using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// An acceptance event. Comments is not initialized and may be null.
    /// </summary>
    public class DocumentAcceptedHistoryEventDto : IHistoryEvent, ICommentHistoryEvent
    {
        /// <summary>
        /// Gets the document id.
        /// </summary>
        public long DocumentId { get; set; }

        /// <summary>
        /// Gets the date.
        /// </summary>
        public DateTime Date { get; set; }
        
        /// <summary>
        /// Gets the user identifier.
        /// </summary>
        public long UserId { get; set; }

        /// <summary>
        /// Gets the display name of the user.
        /// </summary>
        public string UserDisplayName { get; set; }

        /// <summary>
        /// Gets the list of comments.
        /// </summary>
        public List<HistoryComment> Comments { get; set; }
    }
}
