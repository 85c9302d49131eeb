/*
 * IoC-marked aggregate interface exposing only the core model as a property.
 */
using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop.Core
{
    [IocAggregateService]
    internal interface IRemoveFavouritesUowAggregateService
    {
        ICoreModel CoreModel { get; set; }
    }
}
