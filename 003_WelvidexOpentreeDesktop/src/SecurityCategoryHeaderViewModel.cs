/*
 * Empty view model used as the security category's header; it adds nothing to AbstractViewModel.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    public class SecurityCategoryHeaderViewModel : AbstractViewModel
    {
        public SecurityCategoryHeaderViewModel()
        {
        }
    }
}
