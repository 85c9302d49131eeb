/*
 * Aggregate for the preview tools ribbon group: a factory that builds an IDocumentDetailViewModel
 * from its input and returns it directly, not wrapped in Owned, plus the application messenger.
 */
using System;

using Autofac.Extras.Bootstrap;

using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
	[IocAggregateService(AggregateServiceInstanceScope.InstancePerDependency)]
	interface IPreviewToolsRibbonGroupViewModelAggregateService
	{
		Func<DocumentDetailViewModelInput, IDocumentDetailViewModel> CreateDocumentDetailViewModel { get; set; }

		IApplicationMessenger ApplicationMessenger { get; set; }
	}
}
