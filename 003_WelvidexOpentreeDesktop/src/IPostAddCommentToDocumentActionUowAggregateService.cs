/*
 * Container-built aggregate whose single member supplies the ICoreModel dependency.
 */
using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop
{
	[IocAggregateService]
	interface IPostAddCommentToDocumentActionUowAggregateService
	{
		ICoreModel CoreModel { get; set; }
	}
}
