using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents a request to update/set search criteria.
    /// </summary>
    public class UpdateSearchCriteriaRequest
    {
        /// <summary>
        /// Gets or sets the search criteria.
        /// </summary>
        public List<CriteriaDto> SearchCriteria { get; set; }
    }
}
