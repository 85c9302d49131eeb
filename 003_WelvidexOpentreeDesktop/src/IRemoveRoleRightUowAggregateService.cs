/*
 * Aggregate with one ICoreModel property, filled by the container.
 */
using Autofac.Extras.Bootstrap;

using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
	[IocAggregateService]
	interface IRemoveRoleRightUowAggregateService
	{
		ICoreModel CoreModel { get; set; }
	}
}
