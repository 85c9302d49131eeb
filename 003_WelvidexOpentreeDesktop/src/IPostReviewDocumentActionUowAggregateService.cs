/*
 * Single-member aggregate that gives its consumer the ICoreModel instance.
 */
using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop
{
	[IocAggregateService]
	interface IPostReviewDocumentActionUowAggregateService
	{
		ICoreModel CoreModel { get; set; }
	}
}
