/*
 * Aggregate service for the document ribbon group. It bundles the view mediator, messenger and
 * view manager with Owned unit-of-work factories for starting user tasks and forcing check-in,
 * plus factories for a message box view model and its view.
 */
using System;

using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core;
using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop
{
	[IocAggregateService]
	internal interface IDocumentRibbonGroupViewModelAggregateService
	{
		IViewMediator ViewMediator { get; set; }

		IApplicationMessenger ApplicationMessenger { get; set; }

		IViewManager ViewManager { get; set; }

		Func<StartUserTaskUowInput, Owned<IStartUserTaskUow>> StartUserTaskUow { get; set; }

		Func<ForceCheckInUowInput, Owned<IForceCheckInUow>> ForceCheckInUow { get; set; }

		Func<MessageBoxViewModelInput, IMessageBoxViewModel> CreateMessageBoxViewModel { get; set; }

		Func<MessageBoxViewInput, IMessageBoxView> CreateMessageBoxView { get; set; }
	}
}
