using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents payload for the GetVersionCriteriaItems service operation
    /// </summary>
    public class GetVersionCriteriaItemsResponse
    {
        /// <summary>
        /// Gets or sets a list of the version series
        /// </summary>
        public List<VersionSeriesDto> VersionSeries { get; set; } = new List<VersionSeriesDto>();
    }
}
