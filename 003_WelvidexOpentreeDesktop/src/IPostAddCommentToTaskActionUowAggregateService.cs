/*
 * Aggregate with one member, ICoreModel, which the container supplies on resolution.
 */
using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop
{
	[IocAggregateService]
	interface IPostAddCommentToTaskActionUowAggregateService
	{
		ICoreModel CoreModel { get; set; }
	}
}
