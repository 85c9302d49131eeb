/*
 * Aggregate service declaring only the ICoreModel dependency.
 */
using Autofac.Extras.Bootstrap;

using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
	[IocAggregateService]
	interface IRenameStageUowAggregateService
	{
		ICoreModel CoreModel { get; set; }
	}
}
