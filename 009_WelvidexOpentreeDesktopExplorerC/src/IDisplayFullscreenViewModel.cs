using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop.ExplorerControl
{
    /// <summary>
    /// A view that the explorer can show full screen, over the navigation and the grid, through
    /// OpenFullscreenMessage.
    /// </summary>
    public interface IDisplayFullscreenViewModel : IViewModel
    {
    }
}
