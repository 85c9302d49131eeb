/*
 * Signs a user in to a cluster and returns a new identity element. Execute first resolves the
 * "/Identity" service address, then gets an access and refresh token from one of two sub-commands
 * chosen by the credentials. It then has the aggregate service create an identity element and
 * stores the address, tokens, provider label, machine and session data in it. The address lookup
 * must succeed before any token request is made, and its failure is reported as
 * AuthenticationFailedException.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.WebApi;
using IdentityModel.Client;
using Serilog;

namespace Welvidex.Opentree.Desktop.Core.Service.Identity
{
    [IocType]
    internal class AuthenticateCommand : IAuthenticateCommand
    {
        /// <summary>
        /// Supplies the two token sub-commands and the identity element factory; the constructor
        /// rejects null, so it is always set.
        /// </summary>
        private readonly IAuthenticateCommandAggregateService _ioc;
        private readonly AuthenticateCommandInput _input;

        public AuthenticateCommand(
            AuthenticateCommandInput input,
            IAuthenticateCommandAggregateService ioc)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public async Task<IClusterIdentityElement> Execute()
        {
            var identityAddressTask = _input.Connection.Directory().GetServiceAddress("/Identity", _input.CancellationToken);

            // Awaiting inside the try lets the catch turn any lookup failure, cancellation
            // included, into AuthenticationFailedException, and ensures identityAddressTask.Result
            // below is already complete when read.
            var authTask = Task.WhenAll(identityAddressTask);
            try
            {
                await authTask;
            }
            catch (Exception e)
            {
                Log.Warning($"{this}: Failed to get identity service");
                Log.Error(e.ToString());
                throw new AuthenticationFailedException("Identity service is not available");
            }

            // Errors from the token sub-commands are not caught here and reach the caller
            // unwrapped.
            var (accessToken, refreshToken, providerName) = await GetAccessToken(_input.Credentials);

            var ret = _ioc.CreateClusterIdentityElement();
            ret.SetAuthenticatedUser(new AuthenticatedUserInput(
                identityAddressTask.Result,
                accessToken,
                refreshToken,
                DateTime.UtcNow,
                providerName,
                Thumbprint.Get(),
                _input.SessionId.ToString(),
                Environment.MachineName
            ));

            return ret;
        }

        private async Task<(string AccessToken, string RefreshToken, string ProviderName)> GetAccessToken(AuthenticationCredentials credentials)
        {
            if (credentials == null) throw new ArgumentNullException(nameof(credentials));

            // When RequiresCabinetAuth is true the credentials must be UsernameCredentials, or the
            // cast throws InvalidCastException; all other credentials take the Windows integrated
            // path.
            if (credentials.RequiresCabinetAuth())
            {
                var (accessToken, refreshToken) = await _ioc
                    .GetCabinetAccessToken(new GetCabinetAccessTokenCommandInput(
                        _input.SessionId,
                        (UsernameCredentials)credentials,
                        _input.Connection,
                        _input.CancellationToken
                    )).Execute();

                return (accessToken, refreshToken, "Cabinet Identity");
            }
            else
            {
                var (accessToken, refreshToken) = await _ioc
                    .GetWindowsIntegratedAccessToken(new GetWindowsIntegratedAccessTokenCommandInput(
                        _input.SessionId,
                        _input.Credentials,
                        _input.Connection,
                        _input.CancellationToken
                    )).Execute();

                return (accessToken, refreshToken, "Windows Identity");
            }
        }
    }
}
