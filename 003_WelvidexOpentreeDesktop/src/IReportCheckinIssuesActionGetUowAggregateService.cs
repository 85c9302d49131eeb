/*
 * Get-side aggregate with one member: the ICoreModel supplied by the container.
 */
using Autofac.Extras.Bootstrap;

using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
	[IocAggregateService]
	interface IReportCheckinIssuesActionGetUowAggregateService
	{
		ICoreModel CoreModel { get; set; }
	}
}
