using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents payload for the GetIdlGroupCriteriaItems service operation
    /// </summary>
    public class GetIdlGroupCriteriaItemsResponse
    {
        /// <summary>
        /// Gets or sets a list of IDL groups
        /// </summary>
        public Dictionary<long, string> IdlGroups { get; set; } = new Dictionary<long, string>();
    }
}
