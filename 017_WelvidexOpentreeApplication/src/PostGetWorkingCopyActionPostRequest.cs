namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Tells the server whether the client's download hit problems.
    /// </summary>
    public class PostGetWorkingCopyActionPostRequest
    {
        /// <summary>
        /// Gets a value indicating whether the client reported issues while downloading the document.
        /// </summary>
        public bool HasErrors { get; set; }
    }
}
