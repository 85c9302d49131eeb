/*
 * Supplies the main window view model with everything it builds on: messaging, settings, view
 * management, background operations and notifications. It also provides units of work for view and
 * layout changes, plus factories for the ribbon tabs, the application menu, the user header item,
 * the explorer and its context menu provider. Every unit-of-work factory returns its result
 * wrapped in Owned, while every view model factory returns the bare interface.
 */
using System;

using Autofac.Extras.Bootstrap;

using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core;
using Welvidex.Opentree.Desktop.ExplorerControl;

namespace Welvidex.Opentree.Desktop
{
    [IocAggregateService(InstanceScope = AggregateServiceInstanceScope.Instance)]
    internal interface IMainWindowViewModelAggregateService
    {
        IViewMediator ViewMediator { get; set; }
        IApplicationMessenger ApplicationMessenger { get; set; }
        ISettings Settings { get; set; }
        IViewManager ViewManager { get; set; }
        IBackgroundOperationManagerViewModel BackgroundOperationManager { get; set; }
        INotificationManager NotificationManager { get; set; }

        /// <summary>
        /// Creating a view and closing a view each go through their own unit of work, built from a
        /// dedicated input type.
        /// </summary>
        Func<CreateViewUowInput, Owned<ICreateViewUow>> CreateViewUow { get; set; }
        Func<CloseViewUowInput, Owned<ICloseViewUow>> CloseViewUow { get; set; }

        /// <summary>
        /// There is one unit of work per layout change: window size, window position and ribbon pin
        /// state.
        /// </summary>
        Func<WindowDimensionsChangedUowInput, Owned<IWindowDimensionsChangedUow>> WindowDimensionsChangedUow { get; set; }
        Func<WindowPositionChangedUowInput, Owned<IWindowPositionChangedUow>> WindowPositionChangedUow { get; set; }
        Func<RibbonPinUpdatedUowInput, Owned<IRibbonPinUpdatedUow>> RibbonPinUpdatedUow { get; set; }

        /// <summary>
        /// Opening and closing the side panel are handled by separate units of work with separate
        /// inputs.
        /// </summary>
        Func<SidePanelClosedUowInput, Owned<ISidePanelClosedUow>> SidePanelClosedUow { get; set; }
        Func<SidePanelOpenedUowInput, Owned<ISidePanelOpenedUow>> SidePanelOpenedUow { get; set; }

        Func<HomeRibbonTabViewModelInput, IHomeRibbonTabViewModel> CreateHomeTabViewModel { get; set; }
        Func<ViewRibbonTabViewModelInput, IViewRibbonTabViewModel> CreateViewTabViewModel { get; set; }
        Func<ToolsRibbonTabViewModelInput, IToolsRibbonTabViewModel> CreateToolsTabViewModel { get; set; }
        Func<SearchRibbonTabViewModelInput, ISearchRibbonTabViewModel> CreateSearchTabViewModel { get; set; }
        Func<ReferenceRibbonTabViewModelInput, IReferenceRibbonTabViewModel> CreateReferenceTabViewModel { get; set; }
        Func<ApplicationMenuViewModelInput, IApplicationMenuViewModel> CreateApplicationMenuViewModel { get; set; }
        Func<AuthenticatedUserHeaderItemViewModelInput, IAuthenticatedUserHeaderItemViewModel> CreateUserDetailsViewModel {get;set;}
        Func<ExplorerContextMenuProviderInput,IExplorerContextMenuProvider> CreateExplorerContextMenuProvider {get;set;}
        Func<Welvidex.Opentree.Desktop.ExplorerControl.ExplorerViewModelInput, Welvidex.Opentree.Desktop.ExplorerControl.IExplorerViewModel> CreateExplorerViewModel {get;set;}
    }
}
