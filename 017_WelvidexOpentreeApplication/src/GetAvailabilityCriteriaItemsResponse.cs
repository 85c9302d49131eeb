using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents payload for the GetAvailabilityCriteriaItems service operation
    /// </summary>
    public class GetAvailabilityCriteriaItemsResponse
    {
        /// <summary>
        /// Gets or sets a list of users and their ids
        /// </summary>
        public Dictionary<long, string> Users { get; set; } = new Dictionary<long, string>();
    }
}
