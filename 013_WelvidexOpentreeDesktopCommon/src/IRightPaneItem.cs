using System.Threading.Tasks;

namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    /// The content of the pane at the right of the application menu.
    /// </summary>
    public interface IRightPaneItem
    {
        /// <summary>
        /// Loads the pane's items; the application menu calls it each time it gets the focus.
        /// </summary>
        Task Add();
    }
}
