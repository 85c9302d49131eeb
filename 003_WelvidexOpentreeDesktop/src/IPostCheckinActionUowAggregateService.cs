/*
 * Container-resolved aggregate that exposes only the ICoreModel dependency.
 */
using Autofac.Extras.Bootstrap;

using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
	[IocAggregateService]
	interface IPostCheckinActionUowAggregateService
	{
		ICoreModel CoreModel { get; set; }
	}
}
