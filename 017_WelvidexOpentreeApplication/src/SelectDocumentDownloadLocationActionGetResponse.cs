using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Pairs a document identifier with its file name so the user can choose a location for it.
    /// </summary>
    public class DocumentNameIdentifierDto
    {
        /// <summary>
        /// Gets the document identifier.
        /// </summary>
        public DocumentIdDto DocumentIdentifier { get; set; }

        /// <summary>
        /// Gets the document file name.
        /// </summary>
        public string Filename { get; set; }
    }

    /// <summary>
    /// Starts as an empty list of documents awaiting a download location.
    /// </summary>
    public class SelectDocumentDownloadLocationActionGetResponse
    {
        /// <summary>
        /// Gets the list of documents.
        /// </summary>
        public List<DocumentNameIdentifierDto> Documents { get; set; } = new List<DocumentNameIdentifierDto>();
    }
}
