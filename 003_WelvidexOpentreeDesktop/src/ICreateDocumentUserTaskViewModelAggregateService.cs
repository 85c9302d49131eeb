/*
 * Transient aggregate service for the create-document user task view model. It provides the
 * messenger, an overview view model factory, keyed action resolvers and a cancel-user-task factory
 * that returns an Owned unit of work.
 */
using System;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
	[IocAggregateService(AggregateServiceInstanceScope.Transient)]
	internal interface ICreateDocumentUserTaskViewModelAggregateService
	{
		IApplicationMessenger ApplicationMessenger { get; set; }

		Func<CreateDocumentUserTaskOverviewViewModelInput, ICreateDocumentUserTaskOverviewViewModel> CreateCreateDocumentUserTaskOverviewViewModel { get; set; }

		Func<ActionViewModelInput, IocKey, IIocKeyedTypeResolver<IActionViewModel>> CreateActionViewModel { get; set; }

		/// <summary>
		/// Unlike its check-in and check-out counterparts, this service also carries the default
		/// and keyed overview action factories.
		/// </summary>
		Func<OverviewActionViewModelInput, IDefaultOverviewActionViewModel> CreateDefaultOverviewActionViewModel { get; set; }

		Func<OverviewActionViewModelInput, IocKey, IIocKeyedTypeResolver<IOverviewActionViewModel>> CreateOverviewActionViewModel { get; set; }

		Func<CancelUserTaskUowInput, Owned<ICancelUserTaskUow>> CancelUserTaskUow { get; set; }
	}
}
