/*
 * IoC-marked aggregate interface whose only dependency is the core model.
 */
using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop.Core
{
    [IocAggregateService]
    internal interface IRibbonPinUpdatedUowAggregateService
    {
        ICoreModel CoreModel { get; set; }
    }
}
