using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Starts as an empty list, so callers never need to check for null unless something assigns
    /// null.
    /// </summary>
    public class GetDocumentCheckinClientsideDetailsActionResponse
    {   
        /// <summary>
        /// Gets the list of documents for checkin.
        /// </summary>
        public IList<CheckinClientsideDocumentDetailDto> Documents { get; set; } = new List<CheckinClientsideDocumentDetailDto>();
    }
}
