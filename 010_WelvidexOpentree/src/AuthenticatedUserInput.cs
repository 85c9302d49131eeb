/*
 * Holds an authenticated user's identity address, tokens and session details as read-only values.
 * The shorter constructor checks the required values; the longer one runs it first and then
 * replaces the default client id and secret with the ones passed in.
 */
using System;

namespace Welvidex.Opentree
{
	public class AuthenticatedUserInput
    {
        public Uri IdentityAddress { get; }
        public string ClientId { get; } = "UserClient";
        public string Secret { get; } = "secret";
        public string Token { get; }
        public string RefreshToken { get; }
        public DateTime? AuthenticationTime { get; }
        public string AuthenticationMethod { get; }
        public string Thumbprint { get; }
        public string SessionId { get; }
        public string Machine { get; }


        public AuthenticatedUserInput(Uri identityAddress, string token, string refreshToken, DateTime? authenticationTime, string authenticationMethod, string thumbprint, string sessionId, string machine)
        {
            // A null, empty or whitespace-only token is rejected, and ArgumentNullException is
            // used for all three cases.
            if (string.IsNullOrWhiteSpace(token))
            {
                throw new ArgumentNullException(nameof(token));
            }

            // The identity address is required; the refresh token and the other session fields may
            // be null.
            IdentityAddress = identityAddress ?? throw new ArgumentNullException(nameof(identityAddress));
            Token = token;
            RefreshToken = refreshToken;
            AuthenticationTime = authenticationTime;
            AuthenticationMethod = authenticationMethod;
            Thumbprint = thumbprint;
            SessionId = sessionId;
            Machine = machine;
        }

        public AuthenticatedUserInput(Uri identityAddress, string token, string refreshToken, DateTime? authenticationTime, string authenticationMethod,  string thumbprint, string sessionId, string machine, string clientId, string secret) : this(identityAddress, token, refreshToken, authenticationTime, authenticationMethod,  thumbprint,  sessionId,  machine)
        {
            // These assignments run after the chained constructor, so they override the
            // initializer defaults, even with null.
            ClientId = clientId;
            Secret = secret;
        }
    }
}
