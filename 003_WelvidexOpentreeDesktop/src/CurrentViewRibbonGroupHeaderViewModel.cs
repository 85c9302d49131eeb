/*
 * Empty view model used as the Header of CurrentViewRibbonGroupViewModel.
 */
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    internal class CurrentViewRibbonGroupHeaderViewModel : AbstractViewModel, IRibbonGroupHeaderViewModel
    {

    }
}
