/*
 * Declares the users settings page in two aggregates and a contract. The menu item aggregate has
 * one factory for the content view model. The content view model's aggregate supplies the
 * messenger, a user details factory, and units of work that fetch users and NT domains.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core;
using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    [IocAggregateService(AggregateServiceInstanceScope.Transient)]
    internal interface IUsersMenuItemViewModelAggregateService
    {
        Func<UsersSettingsContentViewModelInput, IUsersSettingsContentViewModel> CreateUsersViewModel { get; set; }
    }

    [IocAggregateService(AggregateServiceInstanceScope.Transient)]
    internal interface IUsersSettingsContentViewModelAggregateService
    {
        IApplicationMessenger ApplicationMessenger { get; set; }

        Func<UserDetailsContentViewModelInput, IUserDetailsContentViewModel> CreateUserDetailsContentViewModel { get; set; }

        Func<GetUsersUowInput, Owned<IGetUsersUow>> GetUsersUow { get; set; }

        Func<GetNtDomainsUowInput, Owned<IGetNtDomainsUow>> GetNtDomainsUow { get; set; }
    }

    public interface IUsersSettingsContentViewModel : ISettingsContainerViewModel
    {
        /// <summary>
        /// Each item is a user details content view model, the same type the aggregate's factory
        /// builds, and SelectedItem is also of that type.
        /// </summary>
        IList<IUserDetailsContentViewModel> Items { get; }
        IUserDetailsContentViewModel SelectedItem { get; set; }

        ICommand AddUserCommand { get; }
    }
}
