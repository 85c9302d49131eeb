using Welvidex.Opentree.WebApi;
using ProtoBuf;
using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    ///     Represents a response to a navigation request.
    /// </summary>
    [ProtoContract]
    public class NavigateToResponse
    {
        /// <summary>
        ///     Holds the tree data retrieved for a navigation request.
        /// </summary>
        [ProtoMember(1)]
        public List<TreeNodeDto> Tree { get; set; } = new List<TreeNodeDto>();

        /// <summary>
        ///     Holds the data of the current container for a navigation request.
        /// </summary>
        [ProtoMember(2)]
        public ContainerStateDto ContainerState { get; set; } = new ContainerStateDto();

        /// <summary>
        ///     Holds the statistics of the current container for a navigation request.
        /// </summary>
        [ProtoMember(3)]
        public NavigationStatisticsDto Statistics { get; set; } = new NavigationStatisticsDto();

        /// <summary>
        ///     Holds the state of the current navigation path for a navigation request.
        /// </summary>
        [ProtoMember(4)]
        public CurrentPathStateDto CurrentPathState { get; set; } = new CurrentPathStateDto();
    }
}
