using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Starts as an empty list of documents for check-out.
    /// </summary>
    public class GetDocumentCheckoutClientsideDetailsActionResponse
    {   
        /// <summary>
        /// Gets the list of documents for checkout.
        /// </summary>
        public List<CheckoutClientsideDocumentDetailDto> Documents { get; set; } = new List<CheckoutClientsideDocumentDetailDto>();
    }
}
