/*
 * Single-member aggregate exposing ICoreModel, marked for the container by IocAggregateService.
 */
using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop
{
	[IocAggregateService]
	interface IPostAddDocumentsToTaskActionUowAggregateService
	{
		ICoreModel CoreModel { get; set; }
	}
}
