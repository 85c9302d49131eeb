using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop
{
    [IocAggregateService(AggregateServiceInstanceScope.Transient)]
    internal interface IOpenNewWindowViewModelAggregateService
    {
    }
}
