/*
 * Gets tokens from the cluster identity server using a custom "windows_auth" grant. The request is
 * authenticated with the Windows default credentials of whoever runs it. With UsernameCredentials,
 * the UPN is split into domain and user, and GetWindowsIdentityCommand logs that account on. The
 * token request then runs impersonated as that account. With any other credentials, the request
 * runs as the current process user. Either way the HTTP call sends the same machine, thumbprint
 * and session headers as the other token commands and retries only on JSON parsing failures.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Principal;
using System.Threading.Tasks;
using System.Web;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.WebApi;
using IdentityModel.Client;
using Newtonsoft.Json;
using Polly;
using Serilog;

namespace Welvidex.Opentree.Desktop.Core.Service.Identity
{

    /// <summary>
    /// Credentials may be any AuthenticationCredentials; only the UsernameCredentials subtype
    /// changes the flow.
    /// </summary>
    public class GetWindowsIntegratedAccessTokenCommandInput
    {
        public Guid SessionId { get; }

        public AuthenticationCredentials Credentials { get; }

        public IClusterModel Connection { get; }

        public System.Threading.CancellationToken CancellationToken { get; }

        public GetWindowsIntegratedAccessTokenCommandInput(
            Guid sessionId,
            AuthenticationCredentials credentials,
            IClusterModel connection,
            System.Threading.CancellationToken cancellationToken)
        {
            if (sessionId == Guid.Empty) throw new ArgumentNullException(nameof(sessionId));

            SessionId = sessionId;
            Credentials = credentials ?? throw new ArgumentNullException(nameof(credentials));
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class GetWindowsIntegratedAccessTokenCommand : IGetWindowsIntegratedAccessTokenCommand
    {
        /// <summary>
        /// _ioc supplies the Windows logon sub-command and CoreModel, whose settings control
        /// certificate validation.
        /// </summary>
        readonly IGetWindowsIntegratedAccessTokenCommandAggregateService _ioc;
        readonly GetWindowsIntegratedAccessTokenCommandInput _input;

        internal GetWindowsIntegratedAccessTokenCommand(
            IGetWindowsIntegratedAccessTokenCommandAggregateService ioc,
            GetWindowsIntegratedAccessTokenCommandInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public async Task<(string AccessToken, string RefreshToken)> Execute()
        {
            (string AccessToken, string RefreshToken) result;

            if (_input.Credentials is UsernameCredentials usernameInput)
            {
                // if the user entered username and password, use them to get a token
                result = await GetExternalProviderToken(usernameInput);
            }
            else
            {
                // if there are no username and password, use integrated windows authentication
                result = await GetExternalProviderToken();
            }

            // Both paths pass through this check, so Execute never returns a blank access token.
            if (string.IsNullOrWhiteSpace(result.AccessToken))
            {
                throw new AuthenticationFailedException();
            }

            return result;
        }

        private async Task<(string AccessToken, string RefreshToken)> GetExternalProviderToken(UsernameCredentials usernameInput)
        {
            // The UPN is split by UpnUtil; a blank domain, user or password then fails
            // GetWindowsIdentityCommandInput with ArgumentNullException before any logon.
            var domain = UpnUtil.GetDomainFromUpn(usernameInput.Username);
            var username = UpnUtil.GetUsernameFromUpn(usernameInput.Username);

            // The identity is disposed only after the impersonated request completes, releasing
            // its token.
            using (var identity = await _ioc
                .GetWindowsIdentityCommand(new GetWindowsIdentityCommandInput(username, usernameInput.Password, domain))
                .Execute())
            {
                // A refused logon arrives as null rather than an exception and becomes
                // AuthenticationFailedException naming the full UPN.
                if (identity == null)
                {
                    throw new AuthenticationFailedException($"Failed to get identity for '{usernameInput.Username}'");
                }

                // RunImpersonated runs the parameterless overload as the logged-on account, so the
                // handler's default credentials are that account's for the outgoing request.
                var accessResult = await WindowsIdentity.RunImpersonated(identity.AccessToken, () => GetExternalProviderToken());
                return accessResult;
            }
        }

        private async Task<(string AccessToken, string RefreshToken)> GetExternalProviderToken()
        {
            // A fresh handler and cookie container per call; cookies last only across the retries
            // of this one request.
            using (var handler = new HttpClientHandler
            {
                CookieContainer = new CookieContainer(),
                UseDefaultCredentials = true, // for windows identity provider (NTLM)
            })
            {
                // When DisableSSLValidation is set, the callback accepts every server certificate
                // regardless of policy errors.
                if (_ioc.CoreModel.Service().DisableSSLValidation)
                {
                    handler.ClientCertificateOptions = ClientCertificateOption.Manual;
                    handler.ServerCertificateCustomValidationCallback = (httpRequestMessage, cert, cetChain, policyErrors) =>
                        true;
                }

                using (var client = new HttpClient(handler))
                {
                    client.DefaultRequestHeaders.Add("machine", Environment.MachineName);
                    client.DefaultRequestHeaders.Add("thumbprint", Thumbprint.Get());
                    client.DefaultRequestHeaders.Add("session", _input.SessionId.ToString());

                    // Up to four attempts, three seconds apart, retried only for
                    // JsonReaderException thrown directly or as an inner exception.
                    var policy = Policy
                        .Handle<JsonReaderException>()
                        .OrInnerException<JsonReaderException>()
                        .WaitAndRetryAsync(3, i => TimeSpan.FromSeconds(3));

                    return await policy.ExecuteAsync(async () =>
                    {
                        var identityAddress = await _input.Connection.Directory().GetServiceAddress("/Identity", _input.CancellationToken);

                        // The body carries no username or password; the caller is identified by
                        // the connection's Windows credentials and the custom grant type.
                        var request = new TokenRequest
                        {
                            Address = $"{identityAddress}/connect/token",
                            ClientId = "UserClient",
                            ClientSecret = "secret",
                            GrantType = "windows_auth"
                        };

                        var response = await client.RequestTokenAsync(request, _input.CancellationToken);
                        // Every error response becomes AuthenticationFailedException, which the
                        // retry policy does not repeat.
                        if (response.IsError)
                        {
                            Log.Warning($"{this}: {response.Error} - {response.ErrorDescription}");
                            throw new AuthenticationFailedException();
                        }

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
}
