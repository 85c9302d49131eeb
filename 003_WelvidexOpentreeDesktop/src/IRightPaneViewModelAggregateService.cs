/*
 * Dependencies of the right pane view model: a factory that builds one favourite view model per
 * input, and a factory for the unit of work that fetches favourites, which comes wrapped in Owned.
 */
using System;
using Autofac;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
    [IocAggregateService(AggregateServiceInstanceScope.InstancePerViewModel)]
    internal interface IRightPaneViewModelAggregateService
    {
        Func<FavouriteViewModelInput, IFavouriteViewModel> CreateFavouriteViewModel { get; set; }

        Func<GetFavouritesUowInput, Owned<IGetFavouritesUow>> GetFavouritesUow { get; set; }
    }
}
