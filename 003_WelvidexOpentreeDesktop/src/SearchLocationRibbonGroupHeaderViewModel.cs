/*
 * An empty header view model for the search-location ribbon group, with no state.
 */
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    internal class SearchLocationRibbonGroupHeaderViewModel : AbstractViewModel, IRibbonGroupHeaderViewModel
    {
        public SearchLocationRibbonGroupHeaderViewModel()
        {
        }
    }
}
