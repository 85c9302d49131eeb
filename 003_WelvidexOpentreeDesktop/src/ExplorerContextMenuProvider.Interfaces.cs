/*
 * Declares an explorer context menu provider that is initialised for a particular view. Its
 * aggregate holds two factories that build the navigation and grid view context menu view models
 * from their input objects.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.ExplorerControl.ContextMenu;
using System;
using System.Threading.Tasks;
using Welvidex.Opentree.Desktop.Common;
using Serilog;

namespace Welvidex.Opentree.Desktop
{
    interface IExplorerContextMenuProvider : IContextMenuProvider
    {
        /// <summary>
        /// Takes the identifier of the view the menus belong to and completes asynchronously.
        /// </summary>
        Task Initialise(Guid viewId);
    }

    [IocAggregateService(AggregateServiceInstanceScope.NewInstancePerAggregate)]
    interface IExplorerContextMenuProviderAggregateService
    {
        /// <summary>
        /// Create the navigation context menu.
        /// </summary>
        Func<NavigationContextMenuViewModelInput, INavigationContextMenuViewModel> CreateNavigationContextMenuViewModel { get; set; }

        /// <summary>
        /// Create the grid view context menu.
        /// </summary>
        Func<GridViewContextMenuViewModelInput, IGridViewContextMenuViewModel> CreateGridViewContextMenuViewModel { get; set; }
    }
}
