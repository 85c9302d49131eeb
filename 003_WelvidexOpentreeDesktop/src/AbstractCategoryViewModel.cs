/*
 * Empty abstract base from which category view models inherit the shared AbstractViewModel
 * behaviour.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    public abstract class AbstractCategoryViewModel : AbstractViewModel
    {
        protected AbstractCategoryViewModel()
        {
        }
    }
}
