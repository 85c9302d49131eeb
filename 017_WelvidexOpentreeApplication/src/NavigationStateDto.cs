using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    ///     Holds the navigation state.
    /// </summary>
    public class NavigationStateDto
    {
        /// <summary>
        ///     Holds the persisted tree data retrieved for a navigation request.
        /// </summary>
        public List<TreeNodeDto> Tree { get; set; } = new List<TreeNodeDto>();

        /// <summary>
        ///     Holds the persisted search criteria.
        /// </summary>
        public List<CriteriaDto> SearchCriteria { get; set; }
    }
}
