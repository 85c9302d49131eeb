/*
 * Declares the system tray contract, which needs an explicit Initialise call, and the services it
 * draws on: the view mediator, messenger, settings, and an Owned factory for navigation request
 * units of work.
 */
using System;
using System.Windows;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Taskbar icon relating functions.
    /// </summary>
    internal interface ISystemTray
    {
        void Initialise();
    }

    /// <summary>
    /// Contains types needed by the <see cref="SystemTray"/>.
    /// </summary>
    [IocAggregateService(AggregateServiceInstanceScope.PerDependency)]
    internal interface ISystemTrayAggregateService
    {
        IViewMediator ViewMediator { get; set; }

        IApplicationMessenger ApplicationMessenger { get; set; }

        ISettings Settings { get; set; }

        Func<RequestNavigationUowInput, Owned<IRequestNavigationUow>> RequestNavigationUow { get; set; }
    }
}
