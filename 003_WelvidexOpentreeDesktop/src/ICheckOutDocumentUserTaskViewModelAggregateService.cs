/*
 * Transient aggregate service for the check-out user task view model: the messenger, a factory for
 * its overview view model, keyed resolvers for action view models, and a cancel-user-task unit of
 * work.
 */
using System;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
	[IocAggregateService(AggregateServiceInstanceScope.Transient)]
	internal interface ICheckOutDocumentUserTaskViewModelAggregateService
	{
		IApplicationMessenger ApplicationMessenger { get; set; }

		Func<CheckOutDocumentUserTaskOverviewViewModelInput, ICheckOutDocumentUserTaskOverviewViewModel> CreateUserTaskOverviewViewModel { get; set; }

		Func<ActionViewModelInput, IocKey, IIocKeyedTypeResolver<IActionViewModel>> CreateActionViewModel { get; set; }

		/// <summary>
		/// Owned hands responsibility for disposing the created unit of work to the caller.
		/// </summary>
		Func<CancelUserTaskUowInput, Owned<ICancelUserTaskUow>> CancelUserTaskUow { get; set; }
	}
}
