/*
 * Returns the search profile; container state and statistics are created up front, so only Search
 * starts null.
 */
namespace Welvidex.Opentree.Application;

public class RunSavedSearchResponse
{
    public SavedSearchProfileDto Search { get; set; }
    public ContainerStateDto ContainerState { get; set; } = new();
    public NavigationStatisticsDto Statistics { get; set; } = new();
}
