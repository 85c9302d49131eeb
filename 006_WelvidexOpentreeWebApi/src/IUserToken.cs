using System;
using System.Threading;
using System.Threading.Tasks;

namespace Welvidex.Opentree.WebApi
{
    /// <summary>
    /// UserToken
    /// </summary>
    public interface IUserToken
    {
        /// <summary>
        /// Gets the user's credentials
        /// </summary>
        UserClientIdentityDto Identity { get; }

        /// <summary>
        /// Gets the access token
        /// </summary>
        string Token { get; }

        /// <summary>
        /// Gets the refresh token
        /// </summary>
        string RefreshToken { get; }

        /// <summary>
        /// Gets the identity address
        /// </summary>
        Uri IdentityAddress { get; }

        /// <summary>
        /// Gets the thumbprint of the device this token was allocated to
        /// </summary>
        string Thumbprint { get; }

        /// <summary>
        /// Gets the identity of the session
        /// </summary>
        string SessionId { get; }

        /// <summary>
        /// Gets the machine name
        /// </summary>
        string Machine { get; }

        /// <summary>
        /// Refresh a UserToken asynchronously using the refresh token
        /// </summary>
        /// <param name="allowUntrustedSSL">Allow untrusted SSL</param>
        /// <param name="cancellationToken">Cancellation token</param>
        /// <returns>Task</returns>
        Task Refresh(bool allowUntrustedSSL, CancellationToken cancellationToken = default);
    }
}
