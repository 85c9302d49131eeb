/*
 * Reports a panel by index and its requested width; neither value is range-checked.
 */
namespace Welvidex.Opentree.Application;

public class PanelSizeChangedRequest
{
    public int PanelIndex { get; set; }
    public int DesiredWidth { get; set; }
}
