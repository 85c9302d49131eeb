/*
 * Aggregate for the referenced-by group: factories for a reference-lookup object and a detach
 * object, both returning Owned, plus the messenger.
 */
using System;

using Autofac.Extras.Bootstrap;

using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
	[IocAggregateService]
	interface IReferencedByRibbonGroupViewModelAggregateService
	{
		Func<GetDocumentReferencesUowInput, Owned<IGetDocumentReferencesUow>> GetDocumentReferencesUow { get; set; }

		Func<DetachDocumentReferenceUowInput, Owned<IDetachDocumentReferenceUow>> DetachDocumentReferenceUow { get; set; }

		IApplicationMessenger ApplicationMessenger { get; set; }
	}
}
