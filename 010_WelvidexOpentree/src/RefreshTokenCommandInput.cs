using System;
using System.Threading;
using Welvidex.Opentree.WebApi;

namespace Welvidex.Opentree
{
    /// <summary>
    /// Represents the input required to refresh a user authentication token.
    /// </summary>
    public class RefreshTokenCommandInput
    {
        /// <summary>
        /// Gets the user token.
        /// </summary>
        public IUserToken UserToken { get; }

        /// <summary>
        /// Gets a value indicating whether untrusted SSL is allowed for the connection to the Identity server.
        /// </summary>
        public bool AllowUntrustedSSL { get; }

        /// <summary>
        /// Gets the client id.
        /// </summary>
        public string ClientId { get; }

        /// <summary>
        /// Gets the shared secret.
        /// </summary>
        public string Secret { get; }

        /// <summary>
        /// Gets the cancellation token.
        /// </summary>
        public CancellationToken CancellationToken { get; }

        /// <summary>
        /// Initalises a new instance of <see cref="RefreshTokenCommandInput"/>.
        /// </summary>
        /// <param name="userToken">The user token.</param>
        /// <param name="allowUntrustedSSL">A value indicating whether untrusted SSL is allowed for the connection to the Identity server.</param>
        /// <param name="clientId">The client id.</param>
        /// <param name="secret">The shared secret.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        public RefreshTokenCommandInput(IUserToken userToken, bool allowUntrustedSSL, string clientId, string secret, CancellationToken cancellationToken)
        {
            // Only the user token is required. Client id and secret may be null and are passed to
            // the token request as given.
            UserToken = userToken ?? throw new ArgumentNullException(nameof(userToken));
            AllowUntrustedSSL = allowUntrustedSSL;
            ClientId = clientId;
            Secret = secret;
            // Cancels the token request in the refresh command but not the retry delays between
            // attempts.
            CancellationToken = cancellationToken;
        }
    }
}
