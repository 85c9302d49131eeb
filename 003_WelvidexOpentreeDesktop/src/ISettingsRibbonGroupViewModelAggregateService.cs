/*
 * Supplies a settings ribbon group with the view mediator and paired factories that build a
 * settings view and its view model from their input types.
 */
using System;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    [IocAggregateService(InstanceScope = AggregateServiceInstanceScope.PerDependency)]
    internal interface ISettingsRibbonGroupViewModelAggregateService
    {
        IViewMediator ViewMediator { get; set; }

        Func<SettingsViewInput, ISettingsView> CreateSettingsView { get; set; }

        Func<SettingsViewModelInput, ISettingsViewModel> CreateSettingsViewModel { get; set; }
    }
}
