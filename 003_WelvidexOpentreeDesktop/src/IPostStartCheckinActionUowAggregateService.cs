/*
 * Container-resolved aggregate that carries only the ICoreModel dependency.
 */
using Autofac.Extras.Bootstrap;

using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
	[IocAggregateService]
	interface IPostStartCheckinActionUowAggregateService
	{
		ICoreModel CoreModel { get; set; }
	}
}
