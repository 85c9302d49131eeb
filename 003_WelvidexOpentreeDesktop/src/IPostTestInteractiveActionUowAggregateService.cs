/*
 * Aggregate declaring just ICoreModel, which the container fills in on resolution.
 */
using Autofac.Extras.Bootstrap;

using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
	[IocAggregateService]
	interface IPostTestInteractiveActionUowAggregateService
	{
		ICoreModel CoreModel { get; set; }
	}
}
