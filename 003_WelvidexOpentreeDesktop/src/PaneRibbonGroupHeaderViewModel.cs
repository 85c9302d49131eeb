/*
 * Supplies an empty header view model for the pane ribbon group, with no state or behaviour.
 */
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    internal class PaneRibbonGroupHeaderViewModel : AbstractViewModel, IRibbonGroupHeaderViewModel
    {
        public PaneRibbonGroupHeaderViewModel()
        {
        }
    }
}
