/*
 * Container-resolved aggregate that carries ICoreModel and nothing else.
 */
using Autofac.Extras.Bootstrap;

using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
	[IocAggregateService]
	interface IRenameTeamUowAggregateService
	{
		ICoreModel CoreModel { get; set; }
	}
}
