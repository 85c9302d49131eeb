using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Provides details for a request about a document being reviewed.
    /// </summary>
    public class ReviewDocumentActionGetResponse
    {
        /// <summary>
        /// Gets the Windows file name of the document being reviewed.
        /// </summary>
        public string DocumentFilename { get; set; }

        /// <summary>
        /// Gets the comment from the originator.
        /// </summary>
        public UserCommentDto InitiatorComment { get; set; }

        /// <summary>
        /// Gets a list of responses from the reviewers.
        /// </summary>
        public List<UserCommentDto> Comments { get; set; } = new List<UserCommentDto>();

        /// <summary>
        /// Gets a list of history events for the document.
        /// </summary>
        public List<IHistoryEvent> HistoryEvents { get; set; } = new List<IHistoryEvent>();
    }
}
