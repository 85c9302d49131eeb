/*
 * Transient aggregate service for an overview view model. It supplies the messenger and view
 * manager, plus three factories: one builds child task view models, one builds a default overview
 * action, and one resolves overview actions by key.
 */
using System;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
	[IocAggregateService(AggregateServiceInstanceScope.Transient)]
	internal interface ICheckOutDocumentUserTaskOverviewViewModelAggregateService
	{
		IApplicationMessenger ApplicationMessenger { get; set; }

		IViewManager ViewManager { get; set; }

		Func<ChildTaskViewModelInput, IChildTaskViewModel> CreateChildTaskViewModel { get; set; }

		Func<OverviewActionViewModelInput, IDefaultOverviewActionViewModel> CreateDefaultOverviewActionViewModel { get; set; }

		/// <summary>
		/// Takes an IocKey with the input and returns a keyed resolver, not the action view model
		/// itself.
		/// </summary>
		Func<OverviewActionViewModelInput, IocKey, IIocKeyedTypeResolver<IOverviewActionViewModel>> CreateOverviewActionViewModel { get; set; }
	}
}
