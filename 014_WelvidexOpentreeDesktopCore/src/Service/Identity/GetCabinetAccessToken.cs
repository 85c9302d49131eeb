/*
 * Gets access and refresh tokens for username-and-password credentials through the IdentityModel
 * password token request. The input class checks session, credentials and connection. Execute tags
 * a PollyHttpClient with machine, thumbprint and session headers, then resolves the "/Identity"
 * address and sends the request inside a Polly policy that retries only on JSON parsing failures.
 * Every error response and every empty access token becomes AuthenticationFailedException.
 * AuthenticateCommand calls this command when the credentials require it.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.WebApi;
using IdentityModel.Client;
using Newtonsoft.Json;
using Polly;
using Serilog;

namespace Welvidex.Opentree.Desktop.Core.Service.Identity
{

    /// <summary>
    /// Only null checks apply to the credentials; the username and password inside them are sent as
    /// given.
    /// </summary>
    public class GetCabinetAccessTokenCommandInput
    {
        public Guid SessionId { get; }

        public UsernameCredentials Credentials { get; }

        public IClusterModel Connection { get; }

        public System.Threading.CancellationToken CancellationToken { get; }

        public GetCabinetAccessTokenCommandInput(Guid sessionId, UsernameCredentials credentials, IClusterModel connection, System.Threading.CancellationToken cancellationToken)
        {
            if (sessionId == Guid.Empty) throw new ArgumentNullException(nameof(sessionId));

            SessionId = sessionId;
            Credentials = credentials ?? throw new ArgumentNullException(nameof(credentials));
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class GetCabinetAccessTokenCommand : IGetCabinetAccessTokenCommand
    {
        /// <summary>
        /// _ioc provides CoreModel, whose DisableSSLValidation setting is passed to the HTTP
        /// client.
        /// </summary>
        readonly IGetCabinetAccessTokenCommandAggregateService _ioc;
        readonly GetCabinetAccessTokenCommandInput _input;

        internal GetCabinetAccessTokenCommand(IGetCabinetAccessTokenCommandAggregateService ioc, GetCabinetAccessTokenCommandInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public async Task<(string AccessToken, string RefreshToken)> Execute()
        {
            // The client and its headers are shared by all retry attempts and disposed once the
            // policy finishes.
            using (var client = new PollyHttpClient(_ioc.CoreModel.Service().DisableSSLValidation))
            {
                client.DefaultRequestHeaders.Add("machine", Environment.MachineName);
                client.DefaultRequestHeaders.Add("thumbprint", Thumbprint.Get());
                client.DefaultRequestHeaders.Add("session", _input.SessionId.ToString());

                // Up to four attempts in all, three seconds apart, retried only for
                // JsonReaderException thrown directly or wrapped as an inner exception.
                var policy = Policy
                    .Handle<JsonReaderException>()
                    .OrInnerException<JsonReaderException>()
                    .WaitAndRetryAsync(3, i => TimeSpan.FromSeconds(3));

                return await policy.ExecuteAsync(async () =>
                {
                    // Resolved on each attempt, so a failed lookup surfaces as the lookup's own
                    // exception unless it is JSON-related.
                    var identityAddress = await _input.Connection.Directory().GetServiceAddress("/Identity", _input.CancellationToken);

                    // The offline_access scope requests a refresh token alongside the access
                    // token, which the refresh command later relies on.
                    var request = new PasswordTokenRequest
                    {
                        Address = $"{identityAddress}/connect/token",
                        ClientId = "UserClient",
                        ClientSecret = "secret",
                        UserName = _input.Credentials.Username,
                        Password = _input.Credentials.Password,
                        Scope = "api offline_access"
                    };

                    var response = await client.RequestPasswordTokenAsync(request, _input.CancellationToken);
                    // Unlike the refresh command, every error response, transport exceptions
                    // included, becomes AuthenticationFailedException, which is not retried. Only
                    // a JsonReaderException thrown out of the request call itself triggers another
                    // attempt.
                    if (response.IsError)
                    {
                        Log.Warning($"{this}: {response.Error} - {response.ErrorDescription}");
                        throw new AuthenticationFailedException();
                    }

                    if (string.IsNullOrWhiteSpace(response.AccessToken))
                    {
                        throw new AuthenticationFailedException();
                    }

                    // RefreshToken is passed through unchecked; only the access token must be
                    // present.
                    return (
                        AccessToken: response.AccessToken,
                        RefreshToken: response.RefreshToken
                    );
                });
            }
        }
    }
}
