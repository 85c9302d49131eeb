/*
 * Declares the user accounts view model, which is initialised asynchronously from an
 * authentication page view model. Also declares the transient aggregate for the user details
 * category, which combines the messenger with factories for a user details menu item and the
 * settings main menu.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core;
using System;
using System.Threading.Tasks;

namespace Welvidex.Opentree.Desktop
{
    [IocAggregateService(AggregateServiceInstanceScope.Transient)]
    internal interface IUserDetailsCategoryViewModelAggregateService
    {
        IApplicationMessenger ApplicationMessenger { get; set; }

        Func<UserDetailsMenuItemViewModelInput, IUserDetailsMenuItemViewModel> CreateUserDetailsViewModel { get; set; }

        Func<SettingsMainMenuViewModelInput, ISettingsMainMenuViewModel> CreateSettingsMainMenuViewModel { get; set; }
    }

    public interface IUserAccountsViewModel : IViewModel
    {
        Task Initialize(IAuthenticationPageViewModel authenticationPage);
    }
}
