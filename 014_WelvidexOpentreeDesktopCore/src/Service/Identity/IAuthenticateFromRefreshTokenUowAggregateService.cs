/*
 * IoC aggregate with one factory that builds the refresh-token authentication command from an
 * AuthenticateFromRefreshTokenCommandInput.
 */
using System;
using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop.Core.Service.Identity
{
    [IocAggregateService]
    internal interface IAuthenticateFromRefreshTokenUowAggregateService
    {
        Func<AuthenticateFromRefreshTokenCommandInput, IAuthenticateFromRefreshTokenCommand> AuthenticateFromResfreshToken { get; set; }
    }
}
