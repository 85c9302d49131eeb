/*
 * IoC aggregate pairing the core model with a factory for the access-token-from-refresh-token
 * command and a parameterless factory for cluster identity elements.
 */
using System;
using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop.Core.Service.Identity
{
    [IocAggregateService]
    internal interface IAuthenticateFromRefreshTokenCommandAggregateService
    {
        ICoreModel CoreModel { get; set; }

        Func<GetAccessTokenFromRefreshTokenCommandInput, IGetAccessTokenFromRefreshTokenCommand> GetAccessTokenFromRefreshToken { get; set; }

        Func<IClusterIdentityElement> CreateClusterIdentityElement { get; set; }
    }
}
