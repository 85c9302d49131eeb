/*
 * Supplies a checkout view model with a Get and a Post factory, each mapping its own input type to
 * an Owned instance, together with the application messenger.
 */
using System;
using System.Runtime.CompilerServices;

using Autofac.Extras.Bootstrap;

using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core;
using Welvidex.Opentree.WebApi;

namespace Welvidex.Opentree.Desktop
{
	[IocAggregateService(InstanceScope = AggregateServiceInstanceScope.InstancePerDependency)]
	interface IPostCheckoutActionViewModelAggregateService
	{
		Func<GetPostCheckoutActionUowInput, Owned<IGetPostCheckoutActionUow>> GetPostCheckoutActionUow { get; set; }
		Func<PostCheckoutActionUowInput, Owned<IPostCheckoutActionUow>> PostCheckoutActionUow { get; set; }
		IApplicationMessenger ApplicationMessenger { get; set; }
	}
}
