namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Sent by the client after an upload to report whether it succeeded.
    /// </summary>
    public class UploadDocumentActionPostRequest
    {
        /// <summary>
        /// Specifies a value indiciating whether the document was successfully uploaded or an error was
        /// detected during the process that prevents it from being uploaded, such as a modified file
        /// </summary>
        public bool Successful { get; set; }
    }
}
