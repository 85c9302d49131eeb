/*
 * IoC-marked aggregate interface bundling one dependency, the settable core model.
 */
using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop.Core
{
    [IocAggregateService]
    internal interface IDeleteColumnConfigurationUowAggregateService
    {
        ICoreModel CoreModel { get; set; }
    }
}
