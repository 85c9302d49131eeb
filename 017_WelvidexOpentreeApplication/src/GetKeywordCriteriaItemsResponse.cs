using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents payload for the GetKeywordCriteriaItems service operation
    /// </summary>
    public class GetKeywordCriteriaItemsResponse
    {
        /// <summary>
        /// Gets or sets the list of defined values for a keyword
        /// </summary>
        public Dictionary<long, string> DefinedValues { get; set; } = new Dictionary<long, string>();
    }
}
