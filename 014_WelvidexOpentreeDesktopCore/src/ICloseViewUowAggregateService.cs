/*
 * IoC-marked aggregate interface whose only dependency is the core model.
 */
using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop.Core
{
    [IocAggregateService]
    internal interface ICloseViewUowAggregateService
    {
        ICoreModel CoreModel { get; set; }
    }
}
