namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// The application and local path to use when opening the document.
    /// </summary>
    public class GetDocumentOpenDetailsResponse
    {
        /// <summary>
        /// Gets the application.
        /// </summary>
        public ApplicationDto Application { get; set; }

        /// <summary>
        /// Gets the local path of the document
        /// </summary>
        public string LocalPath { get; set; }
    }
}
