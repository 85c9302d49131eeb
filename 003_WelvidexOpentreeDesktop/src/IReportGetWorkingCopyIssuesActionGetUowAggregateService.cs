/*
 * Get-side aggregate that carries only the container-supplied ICoreModel dependency.
 */
using Autofac.Extras.Bootstrap;

using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
	[IocAggregateService]
	interface IReportGetWorkingCopyIssuesActionGetUowAggregateService
	{
		ICoreModel CoreModel { get; set; }
	}
}
