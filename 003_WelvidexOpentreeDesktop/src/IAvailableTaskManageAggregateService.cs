/*
 * Dependency bundle, marked instance-per-dependency, for the available task manager. It holds the
 * messenger, a view-not-found exception handler, and Owned unit-of-work factories that fetch
 * available tasks and active tasks.
 */
using System;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
    [IocAggregateService(AggregateServiceInstanceScope.InstancePerDependency)]
    internal interface IAvailableTaskManageAggregateService
    {
        IApplicationMessenger ApplicationMessenger { get; set; }

        IViewNotFoundExceptionHandler ViewNotFoundExceptionHandler { get; set; }

        Func<GetAvailableTasksUowInput, Owned<IGetAvailableTasksUow>> GetAvailableTasksUow { get; set; }

        Func<GetActiveTasksUowInput, Owned<IGetActiveTasksUow>> GetActiveTasksUow { get; set; }
    }
}
