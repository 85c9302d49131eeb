using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents a set of criteria dtos joined by a conjunction
    /// </summary>
    public class ConjunctionDto
    {
        /// <summary>
        /// Gets or sets a list of <see cref="CriteriaContainerDto" /> objects
        /// </summary>
        public List<CriteriaContainerDto> CriteriaContainers { get; set; } = new List<CriteriaContainerDto>();
    }
}
