/*
 * Dependency bundle for application start-up. It holds application info, the view manager and view
 * mediator, the network domain, settings, the system tray and the messenger. It also holds
 * factories for the main window and startup view and view model pairs, a UI dispatcher setup
 * factory, and Owned unit-of-work factories for getting views and requesting navigation.
 */
using System;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core;
using Welvidex.Opentree.Desktop.Core.Service;
using Welvidex.Opentree.Desktop.Core.Service.Identity;

namespace Welvidex.Opentree.Desktop
{
    [IocAggregateService]
    internal interface IAppAggregateService
    {
        IApplicationInfo ApplicationInfo { get; set; }

        IViewManager ViewManager { get; set; }

        /// <summary>
        /// Unlike the other bundles, which hold the core model directly, this one holds a factory,
        /// so the core model is obtained only when the delegate is invoked.
        /// </summary>
        Func<ICoreModel> CoreModel { get; set; }

        IViewMediator ViewMediator { get; set; }

        INetworkDomain NetworkDomain { get; set; }

        ISettings Settings { get; set; }

        Func<MainWindowViewModelInput, IMainWindowViewModel> CreateMainWindowViewModel { get; set; }

        Func<MainWindowViewInput, IMainWindowView> CreateMainWindowView { get; set; }

        Func<StartupViewModelInput, IStartupViewModel> CreateStartupViewModel { get; set; }

        Func<StartupViewInput, IStartupView> CreateStartupView { get; set; }

        Func<ISetupCoreUIDispatcher> SetupCoreUIDispatcher { get; set; }

        ISystemTray SystemTray { get; set; }

        IApplicationMessenger ApplicationMessenger { get; set; }

        Func<GetViewsUowInput, Owned<IGetViewsUow>> GetViewsUow { get; set; }

        Func<RequestNavigationUowInput, Owned<IRequestNavigationUow>> RequestNavigationUow { get; set; }
    }
}
