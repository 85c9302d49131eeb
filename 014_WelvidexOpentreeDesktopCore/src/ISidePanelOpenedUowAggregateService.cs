/*
 * IoC-marked aggregate interface, its attribute fully qualified, whose only dependency is the core
 * model.
 */
using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop.Core
{
    [Autofac.Extras.Bootstrap.IocAggregateService]
    internal interface ISidePanelOpenedUowAggregateService
    {
        ICoreModel CoreModel { get; set; }
    }
}
