/*
 * IoC aggregate of factories: three take an input object and build the trusted-domain-provider,
 * Windows-integrated token and cabinet token commands, and a fourth, parameterless, creates
 * cluster identity elements.
 */
using System;
using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop.Core.Service.Identity
{
    [IocAggregateService]
    internal interface IAuthenticateCommandAggregateService
    {
        Func<GetTrustedDomainProviderCommandInput, IGetTrustedDomainProviderCommand> GetTrustedDomainProvider { get; set; }

        Func<GetWindowsIntegratedAccessTokenCommandInput, IGetWindowsIntegratedAccessTokenCommand> GetWindowsIntegratedAccessToken { get; set; }

        Func<GetCabinetAccessTokenCommandInput, IGetCabinetAccessTokenCommand> GetCabinetAccessToken { get; set; }

        Func<IClusterIdentityElement> CreateClusterIdentityElement { get; set; }
    }
}
