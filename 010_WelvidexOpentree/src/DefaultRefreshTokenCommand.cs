/*
 * Exchanges a stored refresh token for a new access token and refresh token at the identity
 * server's token endpoint. It returns the pair on success and (null, null) when there is no
 * refresh token or when any step fails, so callers check for null instead of catching exceptions.
 */
using System;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using IdentityModel.Client;
using Serilog;
using Welvidex.Opentree.WebApi;
using Polly;

namespace Welvidex.Opentree
{
    /// <summary>
    /// Implementation of the RefreshToken command.
    /// </summary>
    [IocType]
    internal class DefaultRefreshTokenCommand : IRefreshTokenCommand, ICoreRefreshTokenCommand
    {
        private readonly RefreshTokenCommandInput _input;

        public DefaultRefreshTokenCommand(RefreshTokenCommandInput input)
        {
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        /// <inheritdoc />
        public async Task<(string AccessToken, string RefreshToken)> Execute()
        {
            // With no refresh token, nothing is sent and the result is (null, null).
            if (string.IsNullOrWhiteSpace(_input.UserToken.RefreshToken))
            {
                return (null, null);
            }

            try
            {
                using (var client = new PollyHttpClient(_input.AllowUntrustedSSL))
                {
                    // Sends the user token's machine, thumbprint and session values as request
                    // headers on every attempt.
                    client.DefaultRequestHeaders.Add("machine", _input.UserToken.Machine);
                    client.DefaultRequestHeaders.Add("thumbprint", _input.UserToken.Thumbprint);
                    client.DefaultRequestHeaders.Add("session", _input.UserToken.SessionId);

                    // A JsonReaderException, thrown directly or as an inner exception, is retried
                    // 3 times, 3 seconds apart, giving at most 4 attempts and about 9 seconds of
                    // waiting.
                    var policy = Policy.Handle<Newtonsoft.Json.JsonReaderException>()
                        .OrInnerException<Newtonsoft.Json.JsonReaderException>().WaitAndRetryAsync(3, i => TimeSpan.FromSeconds(3));

                    return await policy.ExecuteAsync(async () =>
                    {
                        var tokenRequest = new RefreshTokenRequest
                        {
                            Address = $"{_input.UserToken.IdentityAddress}/connect/token",
                            ClientId = _input.ClientId,
                            ClientSecret = _input.Secret,
                            RefreshToken = _input.UserToken.RefreshToken
                        };

                        var response = await client.RequestRefreshTokenAsync(tokenRequest, _input.CancellationToken);

                        if (response.IsError)
                        {
                            Log.Warning($"{this}: {response.Error} - {response.ErrorDescription}");
                            // AuthenticationFailedException is not a JSON error, so it skips the
                            // retries and ends in the catch below as (null, null).
                            throw new AuthenticationFailedException();
                        }

                        if (string.IsNullOrWhiteSpace(response.AccessToken))
                        {
                            throw new AuthenticationFailedException();
                        }

                        Log.Debug($"{this}: Successfully refreshed token");

                        return (response.AccessToken, response.RefreshToken);
                    });
                }
            }
            catch (Exception ex)
            {
                // Retries that run out and every other error are logged and turned into (null,
                // null).
                Log.Warning($"{this}: Refresh token failed");
                Log.Error(ex.ToString());
                return (null, null);
            }
        }
    }
}
