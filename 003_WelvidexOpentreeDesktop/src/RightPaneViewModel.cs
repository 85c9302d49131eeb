/*
 * Holds the favourites shown in a view's right pane. Initialise records the view id, and Add loads
 * the user's favourites through a unit of work and then, through the dispatcher provider, replaces
 * the list with one view model per result, each carrying that id, the connection and the token.
 * Calling Add before Initialise passes the empty Guid to every favourite.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;
using Autofac.Extras.Bootstrap;
using Welvidex.Bim.Tools.Managed;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
    internal class RightPaneViewModelInput
    {
        public IClusterModel Connection { get; }
        public CancellationToken CancellationToken { get; }

        public RightPaneViewModelInput(
            IClusterModel connection,
            CancellationToken cancellationToken)
        {
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class RightPaneViewModel : AbstractViewModel, IRightPaneViewModel
    {
        private readonly IRightPaneViewModelAggregateService _ioc;
        private readonly RightPaneViewModelInput _input;

        /// <summary>
        /// Stays Guid.Empty until Initialise stores a value; Initialise makes no check of its own.
        /// </summary>
        private Guid _viewId;


        public IList<IFavouriteViewModel> FavouriteItems { get; } = new ObservableCollection<IFavouriteViewModel>();

        public RightPaneViewModel(
            IRightPaneViewModelAggregateService ioc,
            RightPaneViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public void Initialise(Guid viewId)
        { 
            _viewId = viewId;
        }

        public async Task Add()
        {
            // The fetch finishes before the dispatcher call, so the list is only touched once all
            // results are in.
            var userFavourites = await _ioc.GetFavouritesUow(new GetFavouritesUowInput(_input.Connection, _input.CancellationToken)).Run();
            await _dispatcherProvider.InvokeAsync(() =>
            {
                // Clearing first makes each Add replace the list rather than append to it.
                this.FavouriteItems.Clear();
                foreach (var dto in userFavourites)
                {
                    FavouriteItems.Add(_ioc.CreateFavouriteViewModel(new FavouriteViewModelInput(_viewId, dto, _input.Connection, _input.CancellationToken)));
                }
            }, DispatcherPriority.Normal, _input.CancellationToken);
        }
    }
}
