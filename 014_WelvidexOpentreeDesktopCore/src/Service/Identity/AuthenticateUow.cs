/*
 * Runs one credential sign-in. The constructor keeps the injected service aggregate and a
 * validated input. Run builds an authenticate command input from the stored session id,
 * credentials, connection and cancellation token, invokes the authenticate command and returns the
 * identity that Execute produces.
 */
using System;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop.Core.Service.Identity
{
    [IocType]
    class AuthenticateUow : IAuhenticateUow
    {
        private readonly IAuthenticateUowAggregateService _ioc;
        private readonly AuthenticateUowInput _input;

        public AuthenticateUow(IAuthenticateUowAggregateService ioc, AuthenticateUowInput input)
        {
            // Both dependencies are required, so a null fails when the object is built rather than
            // later, when Run is awaited.
            this._ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));

            this._input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public async Task<IClusterIdentityElement> Run()
        {
            return await _ioc.Authenticate
                .Invoke(new AuthenticateCommandInput(
                    this._input.SessionId,
                    this._input.Credentials,
                    this._input.Connection,
                    this._input.CancellationToken))
                .Execute();
        }
    }
}
