/*
 * Dependency bundle, marked instance-per-dependency, for the authentication page. It holds the
 * network domain, core model and application info, plus factories for the accounts and manual
 * login view models. It also holds two Owned unit-of-work factories: one authenticates from an
 * authenticate input, the other from a refresh token input.
 */
using System;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core;
using Welvidex.Opentree.Desktop.Core.Service;
using Welvidex.Opentree.Desktop.Core.Service.Identity;

namespace Welvidex.Opentree.Desktop
{
    [IocAggregateService(AggregateServiceInstanceScope.InstancePerDependency)]
    internal interface IAuthenticationPageViewModelAggregateService
    {
        INetworkDomain NetworkDomain { get; set; }

        ICoreModel CoreModel { get; set; }

        IApplicationInfo ApplicationInfo { get; set; }

        Func<AuthenticateUowInput, Owned<IAuhenticateUow>> AuthenticateUow { get; set; }

        Func<AuthenticateFromRefreshTokenUowInput, Owned<IAuthenticateFromRefreshTokenUow>> AuthenticateFromRefreshTokenUow { get; set; }

        Func<AccountsViewModelInput, IAccountsViewModel> CreateAccountsViewModel { get; set; }

        Func<ManualLoginViewModelInput, IManualLoginViewModel> CreateManualLoginViewModel { get; set; }
    }
}
