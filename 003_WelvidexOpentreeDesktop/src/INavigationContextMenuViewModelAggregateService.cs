/*
 * Supplies the navigation context menu with the messenger, a clipboard, and factories for task and
 * command menu items.
 */
using System;
using Autofac.Extras.Bootstrap;

using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
    [IocAggregateService(InstanceScope = AggregateServiceInstanceScope.Instance)]
    internal interface INavigationContextMenuViewModelAggregateService
    {
        IApplicationMessenger ApplicationMessenger { get; set; }
        IClipboard Clipboard { get; set; }
        Func<TaskContextMenuItemViewModelInput, ITaskContextMenuItemViewModel> CreateTaskContextMenuItemViewModel { get; set; }
        Func<CommandContextMenuItemViewModelInput, ICommandContextMenuItemViewModel> CreateCommandContextMenuItemViewModel { get; set; }
        /// <summary>
        /// Task lookups and task starts go through units of work wrapped in Owned, while menu items
        /// are built directly.
        /// </summary>
        Func<GetAvailableTasksUowInput, Owned<IGetAvailableTasksUow>> GetAvailableTasksUow { get; set; }

        Func<StartUserTaskUowInput, Owned<IStartUserTaskUow>> StartUserTaskUow { get; set; }
    }
}
