/*
 * Fetches every favourite of the current user. Run resolves the user service address via the
 * connection, opens a UserApi client with the connection's identity and the core model's SSL
 * validation flag, and returns the favourites list from the response.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Core.Service.Application;

namespace Welvidex.Opentree.Desktop.Core
{
    [IocType]
    internal class GetFavouritesUow : IGetFavouritesUow
    {
        #region Private Members

        private readonly IGetFavouritesUowAggregateService _ioc;
        private readonly GetFavouritesUowInput _input;

        #endregion Private Members

        #region Constructor(s)

        public GetFavouritesUow(IGetFavouritesUowAggregateService ioc, GetFavouritesUowInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        #endregion Constructor(s)

        #region IGetFavouritesUow Implementation

        public async Task<IEnumerable<UserFavouriteDto>> Run()
        {
            using (var userApi = new UserApi(await _input.Connection.Directory().GetServiceAddress(UserApi.WellKnownServiceName, _input.CancellationToken), _input.Connection.Identity(), this._ioc.CoreModel.Service().DisableSSLValidation))
            {
                var result = await userApi.GetAllFavourites(_input.CancellationToken);

                // If the service returns no response, this yields null instead of throwing, so
                // callers must handle both null and an empty sequence.
                return result?.Favourites;
            }
        }

        #endregion IGetFavouritesUow Implementation
    }
}
