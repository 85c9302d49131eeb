/*
 * Dependencies of the search ribbon group view model: the application messenger plus a Windows
 * notifier and notification template, resolved once per view model.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
    [IocAggregateService(AggregateServiceInstanceScope.InstancePerViewModel)]
    internal interface ISearchRibbonGroupViewModelAggregateService
    {
        IApplicationMessenger ApplicationMessenger { get; set; }

        IWindowsNotifier WindowsNotifier { get; set; }

        IWindowsNotificationTemplate WindowsNotificationTemplate { get; set; }
    }
}
