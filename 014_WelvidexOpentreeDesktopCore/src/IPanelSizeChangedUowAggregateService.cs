/*
 * IoC-marked aggregate interface whose single dependency is the core model.
 */
using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop.Core
{
    [IocAggregateService]
    internal interface IPanelSizeChangedUowAggregateService
    {
        ICoreModel CoreModel { get; set; }
    }
}
