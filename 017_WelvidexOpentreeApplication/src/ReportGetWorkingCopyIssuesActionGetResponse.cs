using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Issues are untyped objects, starting as an empty list so the response never holds null
    /// unless something assigns it.
    /// </summary>
    public class ReportGetWorkingCopyIssuesActionGetResponse
    {
        /// <summary>
        /// Gets or sets the Windows UI issues being reported.
        /// </summary>
        public List<object> Issues { get; set; } = new List<object>();
    }
}
