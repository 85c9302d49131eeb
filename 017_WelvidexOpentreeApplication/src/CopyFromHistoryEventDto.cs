using System;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Recorded on the new document: SourceDocumentId is the document it was copied from.
    /// </summary>
    public class CopyFromHistoryEventDto : IHistoryEvent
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
        /// Gets the document ID that the copy source was.
        /// </summary>
        public long SourceDocumentId { get; set; }

        /// <summary>
        /// Gets the folder name and document file name of the copy source.
        /// </summary>
        public string SourceDocumentPath { get; set; }
    }
}
