/*
 * An empty header view model for the search-criteria ribbon group, with no state.
 */
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    internal class SearchCriteriaRibbonGroupHeaderViewModel : AbstractViewModel, IRibbonGroupHeaderViewModel
    {
        public SearchCriteriaRibbonGroupHeaderViewModel()
        {
        }
    }
}
