/*
 * Aggregate exposing only ICoreModel, built by the container through IocAggregateService.
 */
using Autofac.Extras.Bootstrap;

using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
	[IocAggregateService]
	interface IPostCopyoutActionUowAggregateService
	{
		ICoreModel CoreModel { get; set; }
	}
}
