/*
 * Declares a ribbon group view model exposing one command that toggles a favourite. Its aggregate
 * holds the messenger plus factories for units that read, add and remove favourites, each built
 * from its own input object.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core;
using Serilog;
using System;
using System.Windows.Input;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    [IocAggregateService(AggregateServiceInstanceScope.NewInstancePerAggregate)]
    interface IFavouriteRibbonGroupViewModelAggregateService
    {
        /// <summary>
        /// The messenger for issuing MVVM messages.
        /// </summary>
        IApplicationMessenger ApplicationMessenger { get; set; }

        /// <summary>
        /// Each of these three factories returns its unit wrapped in Owned.
        /// </summary>
        Func<GetFavouritesUowInput, Owned<IGetFavouritesUow>> GetFavouritesUow { get; set; }

        Func<AddFavouritesUowInput, Owned<IAddFavouritesUow>> AddFavouritesUow { get; set; }

        Func<RemoveFavouritesUowInput, Owned<IRemoveFavouritesUow>> RemoveFavouritesUow { get; set; }
    }

    public interface IFavouriteRibbonGroupViewModel : IRibbonGroupViewModel
    {
        ICommand ToggleFavouriteCommand { get; }
    }
}
