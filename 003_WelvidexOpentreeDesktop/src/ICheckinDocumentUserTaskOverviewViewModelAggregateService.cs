/*
 * Transient aggregate service for the check-in overview view model. It carries the messenger and
 * view manager, plus factories for child task view models, for a default overview action, and for
 * keyed resolvers of overview actions.
 */
using System;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
	[IocAggregateService(AggregateServiceInstanceScope.Transient)]
	internal interface ICheckinDocumentUserTaskOverviewViewModelAggregateService
	{
		IApplicationMessenger ApplicationMessenger { get; set; }

		IViewManager ViewManager { get; set; }

		Func<ChildTaskViewModelInput, IChildTaskViewModel> CreateChildTaskViewModel { get; set; }

		Func<OverviewActionViewModelInput, IDefaultOverviewActionViewModel> CreateDefaultOverviewActionViewModel { get; set; }

		/// <summary>
		/// The extra IocKey argument selects which overview action the returned resolver produces.
		/// </summary>
		Func<OverviewActionViewModelInput, IocKey, IIocKeyedTypeResolver<IOverviewActionViewModel>> CreateOverviewActionViewModel { get; set; }
	}
}
