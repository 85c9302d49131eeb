/*
 * IoC-marked aggregate interface whose only member is the settable core model.
 */
using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop.Core
{
    [IocAggregateService]
    internal interface IGetAvailableColumnConfigurationsUowAggregateService
    {
        ICoreModel CoreModel { get; set; }
    }
}
