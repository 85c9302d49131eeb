/*
 * IoC aggregate with Runtime instance scope whose single dependency is the core model.
 */
using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop.Core.Service
{
    [IocAggregateService(AggregateServiceInstanceScope.Runtime)]
    internal interface INetworkDomainAggregateService
    {
        ICoreModel CoreModel { get; set; }
    }
}
