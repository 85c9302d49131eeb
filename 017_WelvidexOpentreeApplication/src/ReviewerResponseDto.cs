namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// One reviewer's state and their optional comment.
    /// </summary>
    public class ReviewerResponseDto
    {
        /// <summary>
        /// Gets or sets a value indicating the review state of this reviewer.
        /// </summary>
        public DocumentReviewerResponseState State { get; set; }

        /// <summary>
        /// Gets or sets a value indicating the comment from the review.
        /// 
        /// This may be null if the review has not yet been made; or if the comment was left blank. 
        /// </summary>
        public UserCommentDto Comment { get; set; } = null;
    }
}
