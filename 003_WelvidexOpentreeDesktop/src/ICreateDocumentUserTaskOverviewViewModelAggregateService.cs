/*
 * Transient aggregate service for the create-document overview view model. It carries the
 * messenger and view manager, plus factories for child task view models, for a default overview
 * action, and for keyed resolvers of overview actions.
 */
using System;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
	[IocAggregateService(InstanceScope = AggregateServiceInstanceScope.Transient)]
	internal interface ICreateDocumentUserTaskOverviewViewModelAggregateService
	{
		IApplicationMessenger ApplicationMessenger { get; set; }

		IViewManager ViewManager { get; set; }

		Func<ChildTaskViewModelInput, IChildTaskViewModel> CreateChildTaskViewModel { get; set; }

		Func<OverviewActionViewModelInput, IDefaultOverviewActionViewModel> CreateDefaultOverviewActionViewModel { get; set; }

		/// <summary>
		/// The IocKey decides which overview action the returned resolver builds.
		/// </summary>
		Func<OverviewActionViewModelInput, IocKey, IIocKeyedTypeResolver<IOverviewActionViewModel>> CreateOverviewActionViewModel { get; set; }
	}
}
