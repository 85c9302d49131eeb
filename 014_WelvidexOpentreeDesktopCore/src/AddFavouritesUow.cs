/*
 * Marks one favourite on the server. Run resolves the user service address through the
 * connection's directory, opens a UserApi client with the connection's identity and the core
 * model's SSL validation flag, and sends a favourite request with IsFavourite set to true.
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
    internal class AddFavouritesUow : IAddFavouritesUow
    {
        #region Private Members

        /// <summary>
        /// Supplies CoreModel, which is read on each Run for the SSL validation flag.
        /// </summary>
        private readonly IAddFavouritesUowAggregateService _ioc;
        private readonly AddFavouritesUowInput _input;

        #endregion Private Members

        #region Constructor(s)

        public AddFavouritesUow(IAddFavouritesUowAggregateService ioc, AddFavouritesUowInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        #endregion Constructor(s)

        #region IAddFavouritesUow Implementation

        public async Task Run()
        {
            // The client is created per Run and disposed when the call finishes, so nothing is
            // kept between runs. The same token covers both the address lookup and the request.
            using (var userApi = new UserApi(await _input.Connection.Directory().GetServiceAddress(UserApi.WellKnownServiceName, _input.CancellationToken), _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation))
            {
                await userApi.SetFavourite(new SetUserFavouriteRequest()
                {
                    Type = _input.Favourite.Type,
                    IsFavourite = true,
                    InstanceId = _input.Favourite.InstanceId,
                    ObjectId = _input.Favourite.ObjectId
                }, _input.CancellationToken);
            }
        }

        #endregion IAddFavouritesUow Implementation
    }
}
