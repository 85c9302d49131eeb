/*
 * Holds a signed-in user's token state for the cluster model and renews it. SetAuthenticatedUser
 * must run first: it stores the input that the address, thumbprint, session, machine, method,
 * client id and secret are read from, and it seeds the token fields. Refresh then asks an injected
 * command factory for new tokens and overwrites those fields only when both come back.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.WebApi;

namespace Welvidex.Opentree
{
    [IocType]
    internal class ClusterIdentityElement : AbstractModel<IUserTokenElement>, IClusterIdentityElement
    {
        private readonly IClusterIdentityElementAggregateService _ioc;
        /// <summary>
        /// Null until SetAuthenticatedUser runs, and the pass-through properties and Refresh
        /// dereference it, so using them earlier throws.
        /// </summary>
        private AuthenticatedUserInput _input;

        public UserClientIdentityDto Identity { get; private set; }

        public string Token { get; private set; }

        public string RefreshToken { get; private set; }

        public Uri IdentityAddress => _input.IdentityAddress;

        public string Thumbprint => _input.Thumbprint;

        public string SessionId => _input.SessionId;

        public string Machine => _input.Machine;

        public string AuthenticationMethod => _input.AuthenticationMethod;

        public DateTime? AuthenticationTime { get; private set; }

        internal ClusterIdentityElement(
            IClusterIdentityElementAggregateService ioc)
        {
            if (ioc == null)
            {
                throw new ArgumentNullException(nameof(ioc));
            }

            this._ioc = ioc;
        }

        public void SetAuthenticatedUser(AuthenticatedUserInput input)
        {
            this._input = input ?? throw new ArgumentNullException(nameof(input));
            this.Identity = new UserClientIdentityDto(input.Token);

            this.Token = input.Token;
            this.RefreshToken = input.RefreshToken;
            this.AuthenticationTime = input.AuthenticationTime;
        }

        /// <summary>
        /// Passes this element and the stored client id and secret to the command. If either
        /// returned token is null, the old token, refresh token and time are kept.
        /// </summary>
        public async Task Refresh(bool allowUntrustedSSL, CancellationToken cancellationToken = default)
        {
            (var token, var refreshToken) = await this._ioc.RefreshToken(
                new RefreshTokenCommandInput(this, allowUntrustedSSL, _input.ClientId, _input.Secret, cancellationToken)).Execute();

            if (token != null && refreshToken != null)
            {
                this.Identity = new UserClientIdentityDto(token);
                this.RefreshToken = refreshToken;
                this.Token = token;
                this.AuthenticationTime = DateTime.UtcNow;
            }
        }
    }
}
