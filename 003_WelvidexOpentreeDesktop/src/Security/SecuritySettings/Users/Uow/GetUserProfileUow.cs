/*
 * Fetches the current user's profile in three steps. Run first looks up the address of the service
 * named by UserAccountApi.WellKnownServiceName through the connection's directory. It then builds
 * a UserAccountApi from that address, the connection's identity and the core model's SSL
 * validation flag. Finally it awaits GetUserProfile, and the same cancellation token governs both
 * awaits.
 */
using System;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core.Service.Identity;
using Welvidex.Opentree.WebApi;

namespace Welvidex.Opentree.Desktop.Security.SecuritySettings.Users.Uow
{
    [IocType]
    internal class GetUserProfileUow : IGetUserProfileUow
    {
        private readonly IGetUserProfileUowAggregateService _ioc;
        private readonly GetUserProfileUowInput _input;

        public GetUserProfileUow(
            IGetUserProfileUowAggregateService ioc,
            GetUserProfileUowInput input)
        {
            // Both dependencies are checked here, so a missing one fails at construction rather
            // than later inside Run.
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public async Task<CurrentUserDto> Run()
        {
            var address = await _input.Connection.Directory().GetServiceAddress(UserAccountApi.WellKnownServiceName, _input.CancellationToken);
            // The API client is disposed when Run returns.
            using var api = new UserAccountApi(address, _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation);
            return await api.GetUserProfile(_input.CancellationToken);
        }
    }
}
