/*
 * Transient aggregate service for the document preview view model. It supplies the messenger, a
 * view mediator, and a factory that returns get-document-preview units of work wrapped in Owned.
 */
using System;

using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
	[IocAggregateService(AggregateServiceInstanceScope.Transient)]
	internal interface IDocumentPreviewViewModelAggregateService
	{
		IApplicationMessenger ApplicationMessenger { get; set; }

		IViewMediator ViewMediator { get; set; }

		Func<GetDocumentPreviewUowInput, Owned<IGetDocumentPreviewUow>> GetDocumentPreviewUow { get; set; }
	}
}
