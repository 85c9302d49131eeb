/*
 * Aggregate for the working-copy issues overview, holding a Get and a Post factory that map typed
 * inputs to Owned instances, and the application messenger. InstancePerDependency means no two
 * consumers share an instance.
 */
using System;

using Autofac.Extras.Bootstrap;

using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
	[IocAggregateService(AggregateServiceInstanceScope.InstancePerDependency)]
	interface IReportGetWorkingCopyIssuesOverviewActionViewModelAggregateService
	{
		Func<ReportGetWorkingCopyIssuesActionGetUowInput, Owned<IReportGetWorkingCopyIssuesActionGetUow>> ReportGetWorkingCopyIssuesActionGetUow { get; set; }
		Func<ReportGetWorkingCopyIssuesActionPostUowInput, Owned<IReportGetWorkingCopyIssuesActionPostUow>> ReportGetWorkingCopyIssuesActionPostUow { get; set; }
		IApplicationMessenger ApplicationMessenger { get; set; }
	}
}
