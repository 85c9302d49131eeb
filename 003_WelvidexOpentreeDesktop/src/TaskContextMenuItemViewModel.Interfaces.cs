/*
 * Declares a task context menu item exposing a viable task, a view model for its name and a list
 * of task items, plus the aggregate service giving it the messenger and an Owned factory for
 * starting user tasks.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
    public interface ITaskContextMenuItem
    {
        ViableTaskDto ViableTask { get; }

        IViewModel TaskName { get;  }

        IList<TaskItem> Items { get; }
    }

    [IocAggregateService(InstanceScope = AggregateServiceInstanceScope.PerDependency)]
    internal interface ITaskContextMenuItemViewModelAggregateService
    {
        IApplicationMessenger ApplicationMessenger { get; set; }

        Func<StartUserTaskUowInput, Owned<IStartUserTaskUow>> StartUserTaskUow { get; set; }
    }
}
