/*
 * Transient aggregate service giving command context menu item view models only the application
 * messenger.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
   [IocAggregateService(AggregateServiceInstanceScope.Transient)]
   internal interface ICommandContextMenuItemViewModelAggregateService
   {
      IApplicationMessenger ApplicationMessenger { get; set; }
   }
}
