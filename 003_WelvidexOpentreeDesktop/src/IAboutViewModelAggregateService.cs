/*
 * Dependency bundle, marked instance-per-dependency, that exposes only the settings service.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
    [IocAggregateService(AggregateServiceInstanceScope.InstancePerDependency)]
    internal interface IAboutViewModelAggregateService
    {
        ISettings Settings { get; set; }
    }
}
