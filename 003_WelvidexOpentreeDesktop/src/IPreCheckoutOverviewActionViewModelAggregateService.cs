/*
 * Gathers what a pre-checkout overview view model needs: a factory keyed by
 * GetDocumentCheckoutClientsideDetailsActionUowInput, a second factory keyed by its Post input,
 * and the application messenger. Both factories return Owned wrappers, and the
 * InstancePerDependency scope gives each consumer a separate aggregate.
 */
using System;
using System.Runtime.CompilerServices;

using Autofac.Extras.Bootstrap;

using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core;
using Welvidex.Opentree.WebApi;

using JetBrains.Annotations;

namespace Welvidex.Opentree.Desktop
{
	[IocAggregateService(InstanceScope = AggregateServiceInstanceScope.InstancePerDependency)]
	interface IPreCheckoutOverviewActionViewModelAggregateService
	{
		Func<GetDocumentCheckoutClientsideDetailsActionUowInput, Owned<IGetDocumentCheckoutClientsideDetailsActionUow>> GetDocumentCheckoutClientsideDetailsActionUow { get; set; }
		Func<PostGetDocumentCheckoutClientsideDetailsActionUowInput, Owned<IPostGetDocumentCheckoutClientsideDetailsActionUow>> PostGetDocumentCheckoutClientsideDetailsUow { get; set; }
		IApplicationMessenger ApplicationMessenger { get; set; }
	}
}
