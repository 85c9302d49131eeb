/*
 * Clears one favourite on the server. Run resolves the user service address through the
 * connection's directory, opens a UserApi client with the connection's identity and the core
 * model's SSL validation flag, and sends the same favourite request as AddFavouritesUow but with
 * IsFavourite set to false.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Core.Service.Application;

namespace Welvidex.Opentree.Desktop.Core
{
    [IocType]
    internal class RemoveFavouritesUow : IRemoveFavouritesUow
    {
        #region Private Members

        private readonly IRemoveFavouritesUowAggregateService _ioc;
        private readonly RemoveFavouritesUowInput _input;

        #endregion Private Members

        #region Constructor(s)

        public RemoveFavouritesUow(IRemoveFavouritesUowAggregateService ioc, RemoveFavouritesUowInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        #endregion Constructor(s)

        #region IRemoveFavouritesUow Implementation

        public async Task Run()
        {
            using (var userApi = new UserApi(await _input.Connection.Directory().GetServiceAddress(UserApi.WellKnownServiceName, _input.CancellationToken), _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation))
            {
                // Type, instance id and object id are copied from the stored favourite, so the
                // request names the same favourite the caller passed in. The client is disposed
                // once the request completes.
                await userApi.SetFavourite(new SetUserFavouriteRequest()
                {
                    Type = _input.Favourite.Type,
                    IsFavourite = false,
                    InstanceId = _input.Favourite.InstanceId,
                    ObjectId = _input.Favourite.ObjectId
                }, _input.CancellationToken);
            }
        }

        #endregion IRemoveFavouritesUow Implementation
    }
}
