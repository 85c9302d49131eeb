/*
 * Returns a view's Guid with its navigation, container, statistics, current-path and view state.
 * Every nested object is created up front, so a new response has no null sections.
 */
using System;

namespace Welvidex.Opentree.Application;

public class CreateViewResponse
{
    public Guid ViewId { get; set; }
    public NavigationStateDto NavigationState { get; set; } = new NavigationStateDto();
    public ContainerStateDto ContainerState { get; set; } = new ContainerStateDto();
    public NavigationStatisticsDto Statistics { get; set; } = new NavigationStatisticsDto();
    public CurrentPathStateDto CurrentPathState { get; set; } = new CurrentPathStateDto();
    public ViewStateDto ViewState { get; set; } = new ViewStateDto();
}
