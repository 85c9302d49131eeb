namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Sent by the client after a download to report whether it succeeded.
    /// </summary>
    public class DownloadDocumentToClientActionPostRequest
    {
        /// <summary>
        /// Indicates that the download completed successfully or was unsuccessful
        /// </summary>
        public bool Successful { get; set; }
    }
}
