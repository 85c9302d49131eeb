/*
 * Navigates a view to a favourite through the remote view service and returns the response. It
 * resolves the service address through the connection's directory. It then creates a ViewApi
 * client with the connection identity and the core SSL-validation setting, sends the favourite's
 * ids, and disposes the client in a finally block.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

using Autofac.Extras.Bootstrap;

using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using Welvidex.Opentree.WebApi;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    /// <summary>
    /// The favourite and connection must be non-null. The view id and token are taken as given.
    /// </summary>
    public class NavigateToFavouriteUowInput
    {
        public Guid ViewId { get; }
        public FavouriteNode Favourite { get; }
        public IClusterModel Connection { get; }
        public CancellationToken CancellationToken { get; }

        public NavigateToFavouriteUowInput(Guid viewId, FavouriteNode favourite, IClusterModel connection, CancellationToken cancellationToken)
        {
            this.ViewId = viewId;
            this.Favourite = favourite ?? throw new ArgumentNullException(nameof(favourite));
            this.Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            this.CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class NavigateToFavouriteUow : INavigateToFavouriteUow
    {
        private readonly INavigateToFavouriteUowAggregateService _ioc;
        private readonly NavigateToFavouriteUowInput _input;

        public NavigateToFavouriteUow(INavigateToFavouriteUowAggregateService ioc, NavigateToFavouriteUowInput input)
        {
            this._ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            this._input = input ?? throw new ArgumentNullException(nameof(input));
        }

        /// <summary>
        /// No node-type dispatch happens here: the request always carries InstanceId and the
        /// favourite's Id as FolderId. If the address lookup throws or is cancelled, no client has
        /// been created.
        /// </summary>
        public async Task<NavigateToResponse> Run()
        {
            var viewApiUri = await _input.Connection.Directory().GetServiceAddress(ViewApi.WellKnownServiceName, _input.CancellationToken);
            var viewApi = new ViewApi(viewApiUri, _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation);
            try
            {
                var request = new NavigateToRequest()
                {
                    InstanceId = _input.Favourite.InstanceId,
                    FolderId = _input.Favourite.Id
                };

                var navigateResponse = await viewApi.NavigateTo(_input.ViewId, request, _input.CancellationToken);
                return navigateResponse;
            }
            finally
            {
                viewApi?.Dispose();
            }            
        }
    }
}
