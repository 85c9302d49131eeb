/*
 * Bundles two factories and the application messenger for a working-copy overview view model. Each
 * factory maps its input object to an Owned instance, and the aggregate is created anew for each
 * dependency that receives it.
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
	interface IPostGetWorkingCopyOverviewActionViewModelAggregateService
	{
		Func<PostGetWorkingCopyActionGetUowInput, Owned<IPostGetWorkingCopyActionGetUow>> PostGetWorkingCopyActionGetUow { get; set; }
		Func<PostGetWorkingCopyActionPostUowInput, Owned<IPostGetWorkingCopyActionPostUow>> PostGetWorkingCopyPostUow { get; set; }
		IApplicationMessenger ApplicationMessenger { get; set; }
	}
}
