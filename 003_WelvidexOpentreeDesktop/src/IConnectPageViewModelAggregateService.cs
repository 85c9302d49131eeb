/*
 * Transient aggregate service for the connect wizard page. It supplies a view mediator,
 * application info, and a factory that creates connect-to-service units of work wrapped in Owned.
 */
using System;

using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core.Service;

namespace Welvidex.Opentree.Desktop
{
   [IocAggregateService(AggregateServiceInstanceScope.Transient)]
   internal interface IConnectPageViewModelAggregateService
   {
      IViewMediator ViewMediator { get; set; }

      Func<ConnectToServiceUowInput, Owned<IConnectToServiceUow>> ConnectToServiceUow { get; set; }

	  IApplicationInfo ApplicationInfo { get; set; }
   }
}
