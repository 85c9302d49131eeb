/*
 * Bundles what the notification manager depends on into one injected interface: application info,
 * the core model and the application messenger.
 */
using Microsoft.AspNetCore.SignalR.Client;
using Autofac.Extras.Bootstrap;
using Autofac;

using Welvidex.Opentree;
using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
    [IocAggregateService(InstanceScope = AggregateServiceInstanceScope.Instance)]
    internal interface INotificationManagerAggregateService
    {
        IApplicationInfo ApplicationInfo { get; set; }
        ICoreModel CoreModel { get; set; }
        IApplicationMessenger ApplicationMessenger { get; set; }
    }
}
