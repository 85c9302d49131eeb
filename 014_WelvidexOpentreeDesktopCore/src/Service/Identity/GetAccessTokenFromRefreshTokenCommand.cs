/*
 * Swaps a refresh token for new tokens at the cluster identity server, using the IdentityModel
 * refresh-token request. Execute builds a PollyHttpClient whose default headers carry machine,
 * thumbprint and session. It then runs the address lookup and token request inside a Polly policy
 * that retries only on JSON parsing failures. An error response or a missing access token ends in
 * AuthenticationFailedException. The exception is rethrown as captured instead when the response
 * records a transport-level failure.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.WebApi;
using IdentityModel.Client;
using Newtonsoft.Json;
using Polly;
using Serilog;

namespace Welvidex.Opentree.Desktop.Core.Service.Identity
{
    public class GetAccessTokenFromRefreshTokenCommandInput
    {
        public Guid SessionId { get; }

        public string RefreshToken { get; }

        public IClusterModel Connection { get; }

        public System.Threading.CancellationToken CancellationToken { get; }

        public GetAccessTokenFromRefreshTokenCommandInput(
            Guid sessionId,
            string refreshToken,
            IClusterModel connection,
            System.Threading.CancellationToken cancellationToken)
        {
            if (sessionId == Guid.Empty) throw new ArgumentNullException(nameof(sessionId));
            if (string.IsNullOrWhiteSpace(refreshToken)) throw new ArgumentNullException(nameof(refreshToken));

            SessionId = sessionId;
            RefreshToken = refreshToken;
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class GetAccessTokenFromRefreshTokenCommand : IGetAccessTokenFromRefreshTokenCommand
    {
        /// <summary>
        /// _ioc provides CoreModel, whose service settings decide the client's certificate
        /// validation.
        /// </summary>
        readonly IGetAccessTokenFromRefreshTokenCommandAggregateService _ioc;
        readonly GetAccessTokenFromRefreshTokenCommandInput _input;

        internal GetAccessTokenFromRefreshTokenCommand(
            IGetAccessTokenFromRefreshTokenCommandAggregateService ioc,
            GetAccessTokenFromRefreshTokenCommandInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public async Task<(string AccessToken, string RefreshToken)> Execute()
        {
            // One client serves every retry, so all attempts share its headers; it is disposed
            // after the last attempt.
            using (var client = new PollyHttpClient(_ioc.CoreModel.Service().DisableSSLValidation))
            {
                client.DefaultRequestHeaders.Add("machine", Environment.MachineName);
                client.DefaultRequestHeaders.Add("thumbprint", Thumbprint.Get());
                client.DefaultRequestHeaders.Add("session", _input.SessionId.ToString());

                // Three retries after the first try, four attempts in all, each after a fixed
                // three-second wait. JsonReaderException is retried whether thrown directly or as
                // an inner exception; any other exception ends the call at once.
                var policy = Policy
                    .Handle<JsonReaderException>()
                    .OrInnerException<JsonReaderException>()
                    .WaitAndRetryAsync(3, i => TimeSpan.FromSeconds(3));

                return await policy.ExecuteAsync(async () =>
                {
                    // The address is looked up again on each attempt, not once before the loop.
                    var identityAddress = await _input.Connection.Directory().GetServiceAddress("/Identity", _input.CancellationToken);
                    var request = new RefreshTokenRequest
                    {
                        Address = $"{identityAddress}/connect/token",
                        ClientId = "UserClient",
                        ClientSecret = "secret",
                        RefreshToken = _input.RefreshToken,
                    };

                    var response = await client.RequestRefreshTokenAsync(request, _input.CancellationToken);
                    if (response.IsError)
                    {
                        Log.Warning($"{this}: {response.Error} - {response.ErrorDescription}");
                        // Exception-type errors rethrow the captured exception, so a
                        // JsonReaderException keeps its type and can be retried. All other errors
                        // become AuthenticationFailedException, which the policy does not retry.
                        if (response.ErrorType == ResponseErrorType.Exception) throw response.Exception;
                        throw new AuthenticationFailedException();
                    }

                    // A successful response without an access token still counts as a failed
                    // sign-in.
                    if (string.IsNullOrWhiteSpace(response.AccessToken))
                    {
                        throw new AuthenticationFailedException();
                    }

                    return (
                        AccessToken: response.AccessToken,
                        RefreshToken: response.RefreshToken
                    );
                });
            }
        }
    }
}
