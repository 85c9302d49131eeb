/*
 * Aggregate service whose only member supplies ICoreModel from the container.
 */
using Autofac.Extras.Bootstrap;

using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
	[IocAggregateService]
	interface IPostDiscardChangesActionUowAggregateService
	{
		ICoreModel CoreModel { get; set; }
	}
}
