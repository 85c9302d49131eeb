/*
 * Gives the user details menu item one transient factory, which builds the user details setting
 * content view model from its input.
 */
using Autofac.Extras.Bootstrap;
using System;

namespace Welvidex.Opentree.Desktop
{
    [IocAggregateService(AggregateServiceInstanceScope.Transient)]
    internal interface IUserDetailsMenuItemViewModelAggregateService
    {
        Func<UserDetailsSettingContentViewModelInput, IUserDetailsSettingContentViewModel> CreateUserDetailsViewModel { get; set; }
    }
}
