using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents payload for the GetLastEditedCriteriaItems service operation
    /// </summary>
    public class GetLastEditedCriteriaItemsResponse
    {
        /// <summary>
        /// Gets or sets a list of users and their ids used for last edited by
        /// </summary>
        public Dictionary<long, string> Users { get; set; } = new Dictionary<long, string>();
    }
}
