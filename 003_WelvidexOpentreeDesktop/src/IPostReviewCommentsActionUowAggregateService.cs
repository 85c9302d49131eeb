/*
 * Aggregate with one ICoreModel member, resolved through the IocAggregateService attribute.
 */
using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop
{
	[IocAggregateService]
	interface IPostReviewCommentsActionUowAggregateService
	{
		ICoreModel CoreModel { get; set; }
	}
}
