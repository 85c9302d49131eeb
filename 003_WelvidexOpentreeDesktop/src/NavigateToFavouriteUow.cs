/*
 * Turns a user favourite into a navigation request for one explorer view and sends it to the view
 * service. Run resolves the view service address, creates a ViewApi client and posts the request
 * built by GetNavigateRequest for the input's view id, returning the server's NavigateToResponse.
 * Folder and set favourites fill different request fields, and any other type fails.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using Welvidex.Opentree.Desktop.ExplorerControl.Navigation;
using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
    public class NavigateToFavouriteUowInput
    {
        public Guid ViewId { get; }

        public UserFavouriteDto Favourite { get; }

        public Welvidex.Opentree.IClusterModel Connection { get; }

        public CancellationToken CancellationToken { get; }

        /// <summary>
        /// Only the favourite and the connection are checked for null; the view id is stored as
        /// given.
        /// </summary>
        public NavigateToFavouriteUowInput(Guid viewId, UserFavouriteDto favourite, Welvidex.Opentree.IClusterModel connection, CancellationToken cancellationToken)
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

        public async Task<NavigateToResponse> Run()
        {
            var apiUri = await this._input.Connection.Directory().GetServiceAddress(ViewApi.WellKnownServiceName, this._input.CancellationToken);
            using var viewApi = new ViewApi(apiUri, this._input.Connection.Identity(), this._ioc.CoreModel.Service().DisableSSLValidation);

            // GetNavigateRequest runs after the address lookup and client creation but before
            // NavigateTo is sent. An unsupported favourite type therefore throws without any
            // navigation call being made.
            return await viewApi.NavigateTo(this._input.ViewId, GetNavigateRequest(), this._input.CancellationToken);
        }

        /// <summary>
        /// Both cases copy the favourite's InstanceId and put its ObjectId in the field matching
        /// its type. For example, a folder favourite with ObjectId 42 sets FolderId to 42, and a
        /// set favourite with ObjectId 42 sets SetId to 42, leaving the other field unset.
        /// </summary>
        private NavigateToRequest GetNavigateRequest()
        {
            NavigateToRequest navigateTo;
            switch (this._input.Favourite.Type)
            {
                case UserFavouriteTypeDto.Folder:
                    navigateTo = new NavigateToRequest()
                    {
                        InstanceId = this._input.Favourite.InstanceId,
                        FolderId = this._input.Favourite.ObjectId
                    };
                    break;
                case UserFavouriteTypeDto.Set:
                    navigateTo = new NavigateToRequest()
                    {
                        InstanceId = this._input.Favourite.InstanceId,
                        SetId = this._input.Favourite.ObjectId
                    };
                    break;
                // Any other favourite type throws UnknownNodeTypeException, which
                // FavouriteViewModel catches and logs.
                default:
                    throw new UnknownNodeTypeException();
            };
            return navigateTo;
        }
    }
}
