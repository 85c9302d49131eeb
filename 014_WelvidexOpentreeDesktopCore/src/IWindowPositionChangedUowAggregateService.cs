/*
 * IoC-marked aggregate interface exposing only the core model as a property.
 */
using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop.Core
{
    [IocAggregateService]
    internal interface IWindowPositionChangedUowAggregateService
    {
        ICoreModel CoreModel { get; set; }
    }
}
