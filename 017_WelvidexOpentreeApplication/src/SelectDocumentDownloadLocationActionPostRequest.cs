namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// The folder the client chose.
    /// </summary>
    public class SelectDocumentDownloadLocationActionPostRequest
    {
        /// <summary>
        /// Gets the LocalPath selected by the client.
        /// </summary>
        public string LocalPath { get; set; }
    }
}
