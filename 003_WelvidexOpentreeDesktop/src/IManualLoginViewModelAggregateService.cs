/*
 * Gives the manual login view model the network domain and application info. It also provides two
 * authentication units of work: one built from AuthenticateUowInput and one that authenticates
 * from a refresh token.
 */
using System;

using Autofac.Extras.Bootstrap;

using Welvidex.Opentree.Desktop.Core.Service;
using Welvidex.Opentree.Desktop.Core.Service.Identity;

namespace Welvidex.Opentree.Desktop
{
    [IocAggregateService(InstanceScope = AggregateServiceInstanceScope.Instance)]
    internal interface IManualLoginViewModelAggregateService
    {
        INetworkDomain NetworkDomain { get; set; }
        IApplicationInfo ApplicationInfo { get; set; }

        Func<AuthenticateUowInput, Owned<IAuhenticateUow>> AuthenticateUow { get; set; }

        Func<AuthenticateFromRefreshTokenUowInput, Owned<IAuthenticateFromRefreshTokenUow>> AuthenticateFromRefreshTokenUow { get; set; }
    }
}
