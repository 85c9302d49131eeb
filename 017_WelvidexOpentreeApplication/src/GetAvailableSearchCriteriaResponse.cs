using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents header the response for the GetAvailableSearchCriteriaItems service operation
    /// </summary>
    public class GetAvailableSearchCriteriaResponse
    {
        /// <summary>
        /// Gets or sets a list of <see cref="CriteriaDto"/> objects for property criteria
        /// </summary>
        public List<CriteriaDto> PropertyCriteria { get; set; } = new List<CriteriaDto>();

        /// <summary>
        /// Gets or sets a list of <see cref="KeywordCriteriaGroupDto"/> objects for keyword groups
        /// </summary>
        public List<KeywordCriteriaGroupDto> KeywordCriteriaGroups { get; set; } = new List<KeywordCriteriaGroupDto>();
    }
}
