/*
 * Stores window layout: position, size, ribbon pin flag, default path, and the panel widths for
 * the explorer and review layouts. Every nested object is created up front, so on a new
 * ViewStateDto only DefaultPath starts null.
 */
namespace Welvidex.Opentree.Application;

public class ExplorerPreferencesDto
{
    public ViewPanelDto LeftPanel { get; set; } = new();
    public ViewPanelDto MiddlePanel { get; set; } = new();
    public SidePanelDto RightPanel { get; set; } = new();
}

public class ReviewPanelDto
{
    public ViewPanelDto LeftPanel { get; set; } = new();
    public ViewPanelDto RightPanel { get; set; } = new();
}

public class ViewDimensionsDto
{
    public double WindowWidth { get; set; }
    public double WindowHeight { get; set; }
}

public class ViewPositionDto
{
    public double X { get; set; }
    public double Y { get; set; }
}

public class ViewStateDto
{
    /// <summary>
    /// Defaults to true, so a new state reports the ribbon as pinned until a request changes it.
    /// </summary>
    public bool IsRibbonPinned { get; set; } = true;
    public ViewPositionDto Position { get; set; } = new ViewPositionDto();
    public ViewDimensionsDto Dimensions { get; set; } = new ViewDimensionsDto();
    public ExplorerPreferencesDto Explorer { get; set; } = new();
    public string DefaultPath { get; set; }
    public ReviewPanelDto ReviewPanel { get; set; } = new();
}
