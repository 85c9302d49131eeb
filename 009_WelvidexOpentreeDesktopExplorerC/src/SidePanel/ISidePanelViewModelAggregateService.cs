using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop.ExplorerControl.SidePanel
{
    /// <summary>
    /// An IoC service-locator for dependencies of <see cref="ISidePanelViewModel"/>
    /// </summary>
    [IocAggregateService(AggregateServiceInstanceScope.PerDependency)]
    internal interface ISidePanelViewModelAggregateService
	{
        /// <summary>
        /// Messenger for side-panel view models, resolved per dependency.
        /// </summary>
        IApplicationMessenger ApplicationMessenger { get; set; }

    }
}
