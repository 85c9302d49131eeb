/*
 * Get-side aggregate whose only member supplies ICoreModel from the container.
 */
using Autofac.Extras.Bootstrap;

using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
	[IocAggregateService]
	interface IReportCheckoutIssuesActionGetUowAggregateService
	{
		ICoreModel CoreModel { get; set; }
	}
}
