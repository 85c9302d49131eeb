/*
 * Transient aggregate service for the check-in user task view model: the messenger, an overview
 * view model factory, keyed action resolvers, and a cancel-user-task factory.
 */
using System;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
	[IocAggregateService(AggregateServiceInstanceScope.Transient)]
	internal interface ICheckinDocumentUserTaskViewModelAggregateService
	{
		IApplicationMessenger ApplicationMessenger { get; set; }

		Func<CheckinDocumentUserTaskOverviewViewModelInput, ICheckinDocumentUserTaskOverviewViewModel> CreateUserTaskOverviewViewModel { get; set; }

		Func<ActionViewModelInput, IocKey, IIocKeyedTypeResolver<IActionViewModel>> CreateActionViewModel { get; set; }

		/// <summary>
		/// Each call yields a unit of work inside Owned, so its disposal rests with the caller.
		/// </summary>
		Func<CancelUserTaskUowInput, Owned<ICancelUserTaskUow>> CancelUserTaskUow { get; set; }
	}
}
