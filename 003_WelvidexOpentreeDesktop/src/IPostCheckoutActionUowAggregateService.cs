/*
 * Container-resolved aggregate holding just the ICoreModel dependency for its consumer.
 */
using Autofac.Extras.Bootstrap;

using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
	[IocAggregateService]
	interface IPostCheckoutActionUowAggregateService
	{
		ICoreModel CoreModel { get; set; }
	}
}
