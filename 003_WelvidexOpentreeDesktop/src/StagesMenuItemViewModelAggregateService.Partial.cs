/*
 * Supplies the stages menu item with a factory that builds the stages settings content view model.
 */
using System;

namespace Welvidex.Opentree.Desktop
{
    using Autofac.Extras.Bootstrap;

    [IocAggregateService(AggregateServiceInstanceScope.PerDependency)]
    internal interface IStagesMenuItemViewModelAggregateService
    {
        Func<StagesSettingsContentViewModelInput, IStagesSettingsContentViewModel> CreateStagesSettingsContentViewModel { get; set; }
    }
}
