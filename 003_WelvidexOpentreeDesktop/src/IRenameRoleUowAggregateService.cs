/*
 * Single-member aggregate exposing ICoreModel to its consumer.
 */
using Autofac.Extras.Bootstrap;

using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
	[IocAggregateService]
	interface IRenameRoleUowAggregateService
	{
		ICoreModel CoreModel { get; set; }
	}
}
