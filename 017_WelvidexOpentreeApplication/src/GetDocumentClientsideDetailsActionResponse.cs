using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Starts as an empty list so it serializes as [] when there are no documents.
    /// </summary>
    public class GetDocumentClientsideDetailsActionResponse
    {   
        /// <summary>
        /// Gets the list of documents.
        /// </summary>
        public List<DocumentPathIdentifierDto> Documents { get; set; } = new List<DocumentPathIdentifierDto>();
    }
}
