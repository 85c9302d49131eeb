/*
 * Has the same dependencies as the review comments aggregate, but for document review: Get, Post
 * and panel-resize factories returning Owned, plus the messenger, core model and view manager. It
 * is created per dependency.
 */
using System;

using Autofac.Extras.Bootstrap;

using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
	[IocAggregateService(InstanceScope = AggregateServiceInstanceScope.InstancePerDependency)]
	interface IReviewDocumentActionViewModelAggregateService
	{
		Func<GetReviewDocumentActionUowInput, Owned<IGetReviewDocumentActionUow>> GetReviewDocumentActionUow { get; set; }

		Func<PostReviewDocumentActionUowInput, Owned<IPostReviewDocumentActionUow>> PostReviewDocumentActionUow { get; set; }

		Func<ReviewPanelSizeChangedUowInput, Owned<IReviewPanelSizeChangedUow>> ReviewPanelSizeChangedUow { get; set; }

		IApplicationMessenger ApplicationMessenger { get; set; }

		ICoreModel CoreModel { get; set; }

		IViewManager ViewManager { get; set; }
	}
}
