using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Provides a response to a request for reference relationship
    /// information.
    /// </summary>
    public class GetDocumentReferencesResponse
    {
        /// <summary>
        /// Gets the list of document reference relationships.
        /// </summary>
        public List<DocumentReferenceDto> DocumentReferences { get; set; } = new List<DocumentReferenceDto>();

        /// <summary>
        /// Gets a list of the template reference relationships.
        /// </summary>
        public List<DocumentReferenceDto> TemplateReferences { get; set; } = new List<DocumentReferenceDto>();

        /// <summary>
        /// Gets a list of other documents that refer to this
        /// document.
        /// Note that the reference relationship is not complete.
        /// </summary>
        public List<DocumentReferenceDto> ReferencedBy { get; set; } = new List<DocumentReferenceDto>();
    }
}
