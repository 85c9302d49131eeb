/*
 * Declares the same three members as IReferencedByRibbonGroupViewModelAggregateService: the
 * reference-lookup and detach factories returning Owned, and the messenger.
 */
using System;

using Autofac.Extras.Bootstrap;

using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
	[IocAggregateService]
	interface IReferencesByRibbonGroupViewModelAggregateService
	{
		Func<GetDocumentReferencesUowInput, Owned<IGetDocumentReferencesUow>> GetDocumentReferencesUow { get; set; }

		Func<DetachDocumentReferenceUowInput, Owned<IDetachDocumentReferenceUow>> DetachDocumentReferenceUow { get; set; }

		IApplicationMessenger ApplicationMessenger { get; set; }
	}
}
