using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core;
using Welvidex.Opentree.Desktop.ExplorerControl.ContextMenu;
using Serilog;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Dependencies for the grid view context menu, created fresh per aggregate. The start user
    /// task Uow comes back Owned and must be disposed after its request.
    /// </summary>
    [IocAggregateService(AggregateServiceInstanceScope.NewInstancePerAggregate)]
    interface IGridViewContextMenuViewModelAggregateService
    {
        /// <summary>
        /// The messenger for issuing MVVM messages.
        /// </summary>
        IApplicationMessenger ApplicationMessenger { get; set; }

        /// <summary>
        /// The manager for creating views.
        /// </summary>
        IViewManager ViewManager { get; set; }

        /// <summary>
        /// The system clipboard.
        /// </summary>
        IClipboard Clipboard { get; set; }

        /// <summary>
        /// Create a task context menu item.
        /// </summary>
        Func<TaskContextMenuItemViewModelInput, ITaskContextMenuItemViewModel> CreateTaskContextMenuItemViewModel { get; set; }

        /// <summary>
        /// Create a active task context menu item.
        /// </summary>
        Func<ActiveTaskContextMenuItemViewModelInput, IActiveTaskContextMenuItemViewModel> CreateActiveTaskContextMenuItemViewModel { get; set; }

        /// <summary>
        /// Create a command context menu item.
        /// </summary>
        Func<CommandContextMenuItemViewModelInput, ICommandContextMenuItemViewModel> CreateCommandContextMenuItemViewModel { get; set; }

        /// <summary>
        /// Create a uow for the start user task.
        /// </summary>
        Func<StartUserTaskUowInput, Owned<IStartUserTaskUow>> StartUserTaskUow { get; set; }
    }

    /// <summary>
    /// Grid context menu holding featured items and task items.
    /// </summary>
    public interface IGridViewContextMenuViewModel : IViewModel, IContextMenu
    {
        ObservableCollection<IViewModel> FeaturedItems { get; }
        ObservableCollection<IViewModel> Tasks { get; }

        /// <summary>
        /// Rebuilds the menu items; the callback lets an item close the menu after it runs.
        /// </summary>
        Task Refresh(Action closeContextMenu);
    }
}
