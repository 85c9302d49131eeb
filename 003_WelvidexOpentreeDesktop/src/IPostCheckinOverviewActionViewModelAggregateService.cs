/*
 * Groups what a checkin overview view model needs: two factories that each turn their own input
 * object into an Owned instance, plus the application messenger.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows;

using Autofac.Extras.Bootstrap;

using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core;
using Welvidex.Opentree.WebApi;

namespace Welvidex.Opentree.Desktop
{
	/// <summary>
	/// InstancePerDependency gives each consumer its own aggregate, unlike the ICoreModel-only
	/// aggregates, which take the attribute's default scope.
	/// </summary>
	[IocAggregateService(InstanceScope = AggregateServiceInstanceScope.InstancePerDependency)]
	interface IPostCheckinOverviewActionViewModelAggregateService
	{
		Func<GetPostCheckinActionUowInput, Owned<IGetPostCheckinActionUow>> GetPostCheckinActionUow { get; set; }
		Func<PostCheckinActionUowInput, Owned<IPostCheckinActionUow>> PostCheckinActionUow { get; set; }
		IApplicationMessenger ApplicationMessenger { get; set; }
	}
}
