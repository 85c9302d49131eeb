/*
 * Transient aggregate service for the document detail view model. It supplies the messenger, a
 * system image list factory, a get-document-details factory returning an Owned unit of work, and a
 * keywords view model factory.
 */
using System;

using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
	[IocAggregateService(AggregateServiceInstanceScope.Transient)]
	internal interface IDocumentDetailViewModelAggregateService
	{
		IApplicationMessenger ApplicationMessenger { get; set; }

		Func<SystemImageListInput, ISystemImageList> SystemImageList { get; set; }

		Func<GetDocumentDetailsUowInput, Owned<IGetDocumentDetailsUow>> GetDocumentDetailsUow { get; set; }

		Func<KeywordsViewModelInput, IKeywordsViewModel> CreateKeywordsViewModel { get; set; }
	}
}
