/*
 * An empty header view model for the close-search ribbon group, with no state.
 */
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    internal class CloseSearchRibbonGroupHeaderViewModel : AbstractViewModel, IRibbonGroupHeaderViewModel
    {
        public CloseSearchRibbonGroupHeaderViewModel()
        {
        }
    }
}
