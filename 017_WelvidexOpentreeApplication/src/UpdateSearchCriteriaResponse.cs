namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents a response to an update search criteria request.
    /// </summary>
    public class UpdateSearchCriteriaResponse
    {
        /// <summary>
        /// Gets or sets the state of the navigation state.
        /// </summary>
        public NavigationStateDto NavigationState { get; set; } = new NavigationStateDto();

        /// <summary>
        ///     Holds the data of the current container for a navigation request.
        /// </summary>
        public ContainerStateDto ContainerState { get; set; } = new ContainerStateDto();

        /// <summary>
        ///     Holds the statistics of the current container for a navigation request.
        /// </summary>
        public NavigationStatisticsDto Statistics { get; set; } = new NavigationStatisticsDto ();

        /// <summary>
        ///     Holds the state of the current navigation path for a navigation request.
        /// </summary>
        public CurrentPathStateDto CurrentPathState { get; set; } = new CurrentPathStateDto();
    }
}
