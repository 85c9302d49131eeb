using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents payload for the GetFileTypeCriteriaItems service operation
    /// </summary>
    public class GetFileTypeCriteriaItemsResponse
    {
        /// <summary>
        /// Gets or sets a list of file types
        /// </summary>
        public Dictionary<long, string> FileTypes { get; set; } = new Dictionary<long, string>();
    }
}
