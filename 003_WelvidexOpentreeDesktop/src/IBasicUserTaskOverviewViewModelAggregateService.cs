/*
 * Dependency bundle, marked instance-per-dependency, for the user task overview. It holds the
 * messenger and view manager, and factories for child task and default overview action view
 * models. It also holds a factory whose IocKey argument selects a keyed resolver for overview
 * action view models.
 */
using System;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
    [IocAggregateService(AggregateServiceInstanceScope.InstancePerDependency)]
    internal interface IBasicUserTaskOverviewViewModelAggregateService
    {
        IApplicationMessenger ApplicationMessenger { get; set; }

        IViewManager ViewManager { get; set; }

        Func<ChildTaskViewModelInput, IChildTaskViewModel> CreateChildTaskViewModel { get; set; }

        Func<OverviewActionViewModelInput, IDefaultOverviewActionViewModel> CreateDefaultOverviewActionViewModel { get; set; }

        Func<OverviewActionViewModelInput, IocKey, IIocKeyedTypeResolver<IOverviewActionViewModel>> CreateOverviewActionViewModel { get; set; }
    }
}
