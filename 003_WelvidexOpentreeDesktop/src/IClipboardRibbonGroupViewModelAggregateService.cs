/*
 * Transient aggregate service for the clipboard ribbon group. It bundles the messenger, an
 * IClipboard and the view manager with a factory that creates start-user-task units of work.
 */
using System;

using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
	[IocAggregateService(AggregateServiceInstanceScope.Transient)]
   internal interface IClipboardRibbonGroupViewModelAggregateService
   {
	   IApplicationMessenger ApplicationMessenger { get; set; }

	   IClipboard Clipboard { get; set; }

	   IViewManager ViewManager { get; set; }

	   /// <summary>
	   /// The unit of work comes wrapped in Owned, so whoever calls the factory disposes it.
	   /// </summary>
	   Func<StartUserTaskUowInput, Owned<IStartUserTaskUow>> StartUserTaskUow { get; set; }
	}
}
