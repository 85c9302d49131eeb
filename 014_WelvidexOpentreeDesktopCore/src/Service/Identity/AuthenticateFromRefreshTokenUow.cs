/*
 * Runs one refresh-token sign-in. The constructor keeps the injected service aggregate and an
 * already validated input. Run copies the session id, refresh token, connection and cancellation
 * token into a command input, invokes the refresh-token command through the aggregate and returns
 * the identity that its Execute call produces.
 */
using System;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop.Core.Service.Identity
{
    [IocType]
    class AuthenticateFromRefreshTokenUow : IAuthenticateFromRefreshTokenUow
    {
        private readonly IAuthenticateFromRefreshTokenUowAggregateService _ioc;
        private readonly AuthenticateFromRefreshTokenUowInput _input;

        public AuthenticateFromRefreshTokenUow(IAuthenticateFromRefreshTokenUowAggregateService ioc, AuthenticateFromRefreshTokenUowInput input)
        {
            this._ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));

            this._input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public async Task<IClusterIdentityElement> Run()
        {
            // Each call to Run builds a new command input from the same stored values, so the work
            // is not cached between calls.
            return await _ioc.AuthenticateFromResfreshToken
                .Invoke(new AuthenticateFromRefreshTokenCommandInput(
                    this._input.SessionId,
                    this._input.RefreshToken,
                    this._input.Connection,
                    this._input.CancellationToken))
                .Execute();
        }
    }
}
