/*
 * Container-built aggregate whose single member supplies ICoreModel.
 */
using Autofac.Extras.Bootstrap;

using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
	[IocAggregateService]
	interface IRemoveRoleMemberUowAggregateService
	{
		ICoreModel CoreModel { get; set; }
	}
}
