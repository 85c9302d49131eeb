/*
 * Aggregate for the review comments view model: Get and Post factories plus a third for
 * ReviewPanelSizeChangedUow, all returning Owned, alongside the messenger, view manager and core
 * model. It is created per dependency.
 */
using System;

using Autofac.Extras.Bootstrap;

using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
	[IocAggregateService(InstanceScope = AggregateServiceInstanceScope.InstancePerDependency)]
	interface IReviewCommentsActionViewModelAggregateService
	{
		Func<GetReviewCommentsActionUowInput, Owned<IGetReviewCommentsActionUow>> GetReviewCommentsActionUow { get; set; }

		Func<PostReviewCommentsActionUowInput, Owned<IPostReviewCommentsActionUow>> PostReviewCommentsActionUow { get; set; }

		Func<ReviewPanelSizeChangedUowInput, Owned<IReviewPanelSizeChangedUow>> ReviewPanelSizeChangedUow { get; set; }

		IApplicationMessenger ApplicationMessenger { get; set; }

		IViewManager ViewManager { get; set; }

		ICoreModel CoreModel { get; set; }
	}
}
