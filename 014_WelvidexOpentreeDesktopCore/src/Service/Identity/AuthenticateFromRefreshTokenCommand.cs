/*
 * Renews a cluster sign-in from a stored refresh token. The input class validates the session,
 * token and connection before any network call. Execute resolves the "/Identity" address, swaps
 * the refresh token for new tokens through the GetAccessTokenFromRefreshToken sub-command, and
 * stores the results in a fresh identity element labelled "Refresh Token". The steps and stored
 * fields match the password and Windows sign-in command; only the token source differs.
 */
using System;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.WebApi;
using Serilog;

namespace Welvidex.Opentree.Desktop.Core.Service.Identity
{
    public class AuthenticateFromRefreshTokenCommandInput
    {
        public Guid SessionId { get; }

        public string RefreshToken { get; }

        public IClusterModel Connection { get; }

        public System.Threading.CancellationToken CancellationToken { get; }

        public AuthenticateFromRefreshTokenCommandInput(
            Guid sessionId,
            string refreshToken,
            IClusterModel connection,
            System.Threading.CancellationToken cancellationToken)
        {
            // Guid.Empty is rejected as if it were null, with ArgumentNullException.
            if (sessionId == Guid.Empty) throw new ArgumentNullException(nameof(sessionId));
            // Empty or whitespace-only tokens fail here, before any request reaches the identity
            // server.
            if (string.IsNullOrWhiteSpace(refreshToken)) throw new ArgumentNullException(nameof(refreshToken));

            SessionId = sessionId;
            RefreshToken = refreshToken;
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            // A default token is accepted and simply never cancels.
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class AuthenticateFromRefreshTokenCommand : IAuthenticateFromRefreshTokenCommand
    {
        private readonly IAuthenticateFromRefreshTokenCommandAggregateService _ioc;
        private readonly AuthenticateFromRefreshTokenCommandInput _input;

        public AuthenticateFromRefreshTokenCommand(
            AuthenticateFromRefreshTokenCommandInput input,
            IAuthenticateFromRefreshTokenCommandAggregateService ioc)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public async Task<IClusterIdentityElement> Execute()
        {
            var identityAddressTask = _input.Connection.Directory().GetServiceAddress("/Identity", _input.CancellationToken);
            // Any lookup failure becomes AuthenticationFailedException before the exchange starts,
            // so Result is read only after success.
            var authTask = Task.WhenAll(identityAddressTask);
            try
            {
                await authTask;
            }
            catch (Exception e)
            {
                Log.Warning($"{this}: Failed to find identity service");
                Log.Error(e.ToString());
                throw new AuthenticationFailedException("Identity service is not available");
            }

            // Exceptions from the refresh exchange are not wrapped and reach the caller directly.
            var (accessToken, refreshToken, providerName) = await GetAccessToken();

            var ret = _ioc.CreateClusterIdentityElement();
            // The timestamp is UTC and is taken after the exchange completes; the session Guid is
            // stored in its string form.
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

        private async Task<(string AccessToken, string RefreshToken, string ProviderName)> GetAccessToken()
        {
            var (accessToken, refreshToken) = await _ioc
                .GetAccessTokenFromRefreshToken(new GetAccessTokenFromRefreshTokenCommandInput(
                    _input.SessionId,
                    _input.RefreshToken,
                    _input.Connection,
                    _input.CancellationToken
                )).Execute();

            // The refresh token returned is the one from the server response, not the one given in
            // the input.
            return (accessToken, refreshToken, "Refresh Token");
        }
    }
}
