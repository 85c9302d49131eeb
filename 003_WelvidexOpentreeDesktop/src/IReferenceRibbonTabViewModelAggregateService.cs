/*
 * Aggregate for the reference ribbon tab, made up of three factories and the application
 * messenger. Each factory builds one ribbon group view model (referenced-by, references or set
 * membership) from its own input type, and none wraps its result in Owned.
 */
using System;

using Autofac.Extras.Bootstrap;

using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
	[IocAggregateService]
	interface IReferenceRibbonTabViewModelAggregateService
	{
		Func<ReferencedByRibbonGroupViewModelInput, IReferencedByRibbonGroupViewModel> CreateReferencedByGroupViewModel { get; set; }

		Func<ReferencesRibbonGroupViewModelInput, IReferencesRibbonGroupViewModel> CreateReferencesGroupViewModel { get; set; }

		Func<SetMembershipRibbonGroupViewModelInput, ISetMembershipRibbonGroupViewModel> CreateSetMembershipGroupViewModel { get; set; }

		IApplicationMessenger ApplicationMessenger { get; set; }
	}
}
