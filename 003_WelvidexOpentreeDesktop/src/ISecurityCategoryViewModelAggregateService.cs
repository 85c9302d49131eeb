/*
 * Dependencies of the security category view model: the messenger and three factories. These build
 * the teams menu item, the settings main menu and the users menu item view models, each from its
 * own input type.
 */
using System;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
    [IocAggregateService(AggregateServiceInstanceScope.InstancePerViewModel)]
    internal interface ISecurityCategoryViewModelAggregateService
    {
        IApplicationMessenger ApplicationMessenger { get; set; }

        Func<TeamsMenuItemViewModelInput, ITeamsMenuItemViewModel> CreateTeamsMenuItemViewModel { get; set; }

        Func<SettingsMainMenuViewModelInput, ISettingsMainMenuViewModel> CreateSettingsMainMenuViewModel { get; set; }

        Func<UsersMenuItemViewModelInput, IUsersMenuItemViewModel> CreateUsersMenuItemViewModel { get; set; }
    }
}
