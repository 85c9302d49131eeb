/*
 * Dependency bundle, marked instance-per-dependency. It holds the messenger, factories for the
 * overview and failed view models, a factory taking an IocKey that selects a keyed action view
 * model resolver, and an Owned cancel unit of work.
 */
using System;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
    [IocAggregateService(AggregateServiceInstanceScope.InstancePerDependency)]
    internal interface IBasicUserTaskViewModelAggregateService
    {
        IApplicationMessenger ApplicationMessenger { get; set; }

        Func<BasicUserTaskOverviewViewModelInput, IBasicUserTaskOverviewViewModel> CreateUserTaskOverviewViewModel { get; set; }

        Func<ActionViewModelInput, IocKey, IIocKeyedTypeResolver<IActionViewModel>> CreateActionViewModel { get; set; }

        Func<UserTaskFailedInput, IUserTaskFailedViewModel> CreateUserTaskFailedViewModel { get; set; }

        Func<CancelUserTaskUowInput, Owned<ICancelUserTaskUow>> CancelUserTaskUow { get; set; }
    }
}
