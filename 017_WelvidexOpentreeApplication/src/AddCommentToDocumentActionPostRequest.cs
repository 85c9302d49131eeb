namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Carries the comment text to add to the document.
    /// </summary>
    public class AddCommentToDocumentActionPostRequest
    {
        /// <summary>
        /// Gets the comment to add.
        /// </summary>
        public string Comment { get; set; }
    }
}
