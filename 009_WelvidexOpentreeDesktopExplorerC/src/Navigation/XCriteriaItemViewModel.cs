/*
 * Criteria item with an untyped object value, registered for injection and bound to the container
 * its constructor receives.
 */
using Autofac.Extras.Bootstrap;
namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    [IocType]
    class XCriteriaItemViewModel : AbstractCriteriaItem<object>, IXCriteriaItemViewModel
    {
        public XCriteriaItemViewModel(ICriteriaContainerViewModel container) : base(container)
        {
        }
    }
}
