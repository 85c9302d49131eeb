using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents a dto object for a saved search profile
    /// </summary>
    public class SavedSearchProfileDto
    {
        /// <summary>
        /// Gets or sets search properties for the saved search profile
        /// </summary>
        public SearchProperties Properties { get; set; }

        /// <summary>
        /// Gets or sets criteria information for the saved search profile
        /// </summary>
        public List<CriteriaDto> Criteria { get; set; } = new List<CriteriaDto>();
    }
}
