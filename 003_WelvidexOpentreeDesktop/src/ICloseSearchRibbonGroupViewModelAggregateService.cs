/*
 * Transient aggregate service whose only dependency for the close-search ribbon group is the
 * application messenger.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core;
using Welvidex.Opentree.Desktop.ExplorerControl;

namespace Welvidex.Opentree.Desktop
{
	[IocAggregateService(AggregateServiceInstanceScope.Transient)]
	internal interface ICloseSearchRibbonGroupViewModelAggregateService
	{
		IApplicationMessenger ApplicationMessenger { get; set; }
	}
}
