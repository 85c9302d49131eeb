/*
 * Collects the dependencies of the startup view model: factories for the connect and
 * authentication pages, paired factories for a message box view model and view, the application
 * settings and the view mediator.
 */
namespace Welvidex.Opentree.Desktop
{
    using System;
    using System.Windows;
    using Autofac.Extras.Bootstrap;
    using Welvidex.Opentree.Desktop.Common;
    using Welvidex.Opentree.Desktop.Core;
    using Serilog;

    [IocAggregateService(AggregateServiceInstanceScope.PerDependency)]
    internal interface IStartupViewModelAggregateService
    {
        Func<ConnectPageViewModelInput, IConnectPageViewModel> CreateConnectPage { get; set; }

        Func<AuthenticationPageViewModelInput, IAuthenticationPageViewModel> CreateAuthenticationPage { get; set; }

        Func<MessageBoxViewModelInput, IMessageBoxViewModel> CreateMessageBoxViewModel { get; set; }

        Func<MessageBoxViewInput, IMessageBoxView> CreateMessageBoxView { get; set; }

        ISettings Settings { get; set; }

        IViewMediator ViewMediator { get; set; }
    }
}
