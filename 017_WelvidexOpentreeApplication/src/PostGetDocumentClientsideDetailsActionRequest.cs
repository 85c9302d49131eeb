using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Starts as an empty list of client states for general details.
    /// </summary>
    public class PostGetDocumentClientsideDetailsActionRequest
    {
        /// <summary>
        /// Gets the list of clientside document states.
        /// </summary>
        public List<DocumentClientsideStateDto> ClientsideDocumentStates { get; set; } = new List<DocumentClientsideStateDto>();
    }
}
