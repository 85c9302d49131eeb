/*
 * Dependency bundle, marked instance-per-dependency, of factories that each turn an input object
 * into one menu view model: about, open new window, exit application and right pane.
 */
using System;
using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop
{
    [IocAggregateService(AggregateServiceInstanceScope.InstancePerDependency)]
    internal interface IApplicationMenuViewModelAggregateService
    {
        Func<AboutViewModelInput, IAboutViewModel> CreateAboutViewModel { get; set; }

        Func<OpenNewWindowViewModelInput, IOpenNewWindowViewModel> CreateOpenNewWindowViewModel { get; set; }

        Func<ExitApplicationViewModelInput, IExitApplicationViewModel> CreateExitApplicationViewModel { get; set; }

        Func<RightPaneViewModelInput, IRightPaneViewModel> CreateRightPaneViewModel { get; set; }
    }
}
