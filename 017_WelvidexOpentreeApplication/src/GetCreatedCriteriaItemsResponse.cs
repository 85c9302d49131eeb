using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents payload for the GetCreatedCriteriaItems service operation
    /// </summary>
    public class GetCreatedCriteriaItemsResponse
    {
        /// <summary>
        /// Gets or sets a list of users and their ids used for creator
        /// </summary>
        public Dictionary<long, string> Users { get; set; } = new Dictionary<long, string>();
    }
}
