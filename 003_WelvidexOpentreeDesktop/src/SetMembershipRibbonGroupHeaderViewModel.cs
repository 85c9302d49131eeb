/*
 * An empty header view model for the set-membership ribbon group, with no state.
 */
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    internal class SetMembershipRibbonGroupHeaderViewModel : AbstractViewModel, IRibbonGroupHeaderViewModel
    {
        public SetMembershipRibbonGroupHeaderViewModel()
        {
        }
    }
}
