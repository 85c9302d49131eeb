using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents payload for the GetNumberingCriteriaItems service operation
    /// </summary>
    public class GetNumberingCriteriaItemsResponse
    {
        /// <summary>
        /// Gets or sets a list of numberings and their ids
        /// </summary>
        public Dictionary<long, string> Numberings { get; set; } = new Dictionary<long, string>();
    }
}
