using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Issues are untyped objects, so their shape is set by the code that fills them.
    /// </summary>
    public class ReportCheckinIssuesActionGetResponse
    {
        /// <summary>
        /// Gets or sets the Windows UI issues being reported.
        /// </summary>
        public List<object> Issues { get; set; } = new List<object>();
    }
}
