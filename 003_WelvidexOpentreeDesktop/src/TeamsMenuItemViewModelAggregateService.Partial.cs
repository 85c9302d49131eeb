/*
 * Supplies the teams menu item with a factory that builds the teams settings content view model.
 */
using System;

namespace Welvidex.Opentree.Desktop
{
    using Autofac.Extras.Bootstrap;

    [IocAggregateService(AggregateServiceInstanceScope.PerDependency)]
    internal interface ITeamsMenuItemViewModelAggregateService
    {
        Func<TeamsSettingsContentViewModelInput, ITeamsSettingsContentViewModel> CreateTeamsViewModel { get; set; }
    }
}
