namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Provides the response from a reviewer about the document review.
    /// </summary>
    public class ReviewDocumentActionPostRequest
    {
        /// <summary>
        /// Gets or sets a value indicating whether or not the review is being accepted.
        /// 
        /// When set to false, this is instead a "rejection" action, and the business logic
        /// may instead trigger a revision/rework iteration.
        /// </summary>
        public bool Accept { get; set; } = false;

        /// <summary>
        /// Gets or sets a comment in response to the review.
        /// </summary>
        public string Comment { get; set; }

        /// <summary>
        /// Gets or sets an optional annotation markup document.
        /// </summary>
        public string Markup { get; set; }

    }
}
