using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents a search criteria
    /// </summary>
    public abstract class CriteriaDto
    {
        /// <summary>
        /// Gets or sets the search context id
        /// </summary>
        public int ContextId { get; set; }

        /// <summary>
        /// Gets or sets a list of <see cref="ConjunctionDto" /> objects
        /// </summary>
        public List<ConjunctionDto> Conjunctions { get; set; } = new List<ConjunctionDto>();
    }
}
