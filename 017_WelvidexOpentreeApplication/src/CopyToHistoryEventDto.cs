using System;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Recorded on the source document: CopiedDocumentId is the new copy.
    /// </summary>
    public class CopyToHistoryEventDto : IHistoryEvent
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
        /// Gets the document ID of the new copied doocument.
        /// </summary>
        public long CopiedDocumentId { get; set; }

        /// <summary>
        /// Gets the full path of the new copied copied document.
        /// </summary>
        public string CopiedDocumentPath { get; set; }
    }
}
