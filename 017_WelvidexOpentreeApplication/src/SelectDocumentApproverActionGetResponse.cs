using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Users is not initialized, so it is null until it is set.
    /// </summary>
    public class SelectDocumentApproverActionGetResponse
    {
        /// <summary>
        /// Gets the list of proposed approver users.
        /// </summary>
        public IList<ApproverUserDto> Users { get; set; }
    }
}
