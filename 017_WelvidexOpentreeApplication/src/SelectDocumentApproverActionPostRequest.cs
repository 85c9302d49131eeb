using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// ApproverIds is not initialized, so it is null when omitted.
    /// </summary>
    public class SelectDocumentApproverActionPostRequest
    {
        /// <summary>
        /// Gets the list of approvers selected for the review.
        /// </summary>
        public IList<long> ApproverIds { get; set; }
    }
}
