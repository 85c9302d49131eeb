/*
 * IoC aggregate with Runtime instance scope, bundling only the application info dependency.
 */
using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop.Core
{
    [IocAggregateService(AggregateServiceInstanceScope.Runtime)]
    internal interface ISettingsAggregateService
    {
        IApplicationInfo ApplicationInfo { get; set; }
    }
}
