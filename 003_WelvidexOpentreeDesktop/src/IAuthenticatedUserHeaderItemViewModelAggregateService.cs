/*
 * Dependency bundle, marked instance-per-dependency, for the authenticated user header item. It
 * holds the view mediator and messenger. It also holds factories for the settings view and its
 * view model, the account category view model and the settings main menu view model, plus an Owned
 * change-password unit of work.
 */
using System;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
    [IocAggregateService(AggregateServiceInstanceScope.InstancePerDependency)]
    internal interface IAuthenticatedUserHeaderItemViewModelAggregateService
    {
        IViewMediator ViewMediator { get; set; }

        IApplicationMessenger ApplicationMessenger { get; set; }

        Func<SettingsViewInput, ISettingsView> CreateSettingsView { get; set; }

        Func<SettingsViewModelInput, ISettingsViewModel> CreateSettingsViewModel { get; set; }
        
        Func<AccountCategoryViewModelInput, IAccountCategoryViewModel> CreateAccountSettingsModel { get; set; }
        Func<SettingsMainMenuViewModelInput, ISettingsMainMenuViewModel> CreateSettingsMainMenuViewModel { get; set; }

        Func<ChangePasswordUowInput, Owned<IChangePasswordUow>> ChangePassword { get; set; }
    }
}
