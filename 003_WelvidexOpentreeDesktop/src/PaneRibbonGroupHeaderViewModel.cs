using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Properties;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Header for the pane ribbon group; it carries no state, so a fresh instance is built on every
    /// read of Header.
    /// </summary>
    internal class PaneRibbonGroupHeaderViewModel : AbstractViewModel, IRibbonGroupHeaderViewModel
    {
        public PaneRibbonGroupHeaderViewModel()
        {
        }
    }
}
