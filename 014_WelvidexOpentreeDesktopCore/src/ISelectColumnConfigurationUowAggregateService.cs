/*
 * IoC-marked aggregate interface bundling a single settable core model dependency.
 */
using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop.Core
{
    [IocAggregateService]
    internal interface ISelectColumnConfigurationUowAggregateService
    {
        ICoreModel CoreModel { get; set; }
    }
}
