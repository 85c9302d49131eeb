using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Provides the reviewer comments, in response to a request for
    /// the intent tree group revision name and list of comments.
    /// </summary>
    public class ReviewCommentsActionGetResponse
    {
        /// <summary>
        /// Gets the document filename in the version being queried.
        /// </summary>
        public string DocumentFilename { get; set; }

        /// <summary>
        /// Gets the comment from the originator.
        /// </summary>
        public UserCommentDto InitiatorComment { get; set; }

        /// <summary>
        /// Gets the latest responses from the reviewers.
        /// </summary>
        public List<ReviewerResponseDto> ReviewerResponses { get; set; } = new List<ReviewerResponseDto>();
    }
}
