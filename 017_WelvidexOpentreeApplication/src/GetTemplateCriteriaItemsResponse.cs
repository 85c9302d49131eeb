using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents payload for the GetTemplateCriteriaItems service operation
    /// </summary>
    public class GetTemplateCriteriaItemsResponse
    {
        /// <summary>
        /// Gets or sets a list of templates
        /// </summary>
        public Dictionary<long, string> Templates { get; set; } = new Dictionary<long, string>();
    }
}
