/*
 * Aggregate for the checkin-issues overview, holding typed-input Get and Post factories that
 * return Owned instances and the application messenger. It is created per dependency rather than
 * shared.
 */
using System;

using Autofac.Extras.Bootstrap;

using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
	[IocAggregateService(AggregateServiceInstanceScope.InstancePerDependency)]
	interface IReportCheckinIssuesOverviewActionViewModelAggregateService
	{
		Func<ReportCheckinIssuesActionGetUowInput, Owned<IReportCheckinIssuesActionGetUow>> ReportCheckinIssuesActionGetUow { get; set; }
		Func<ReportCheckinIssuesActionPostUowInput, Owned<IReportCheckinIssuesActionPostUow>> ReportCheckinIssuesActionPostUow { get; set; }
		IApplicationMessenger ApplicationMessenger { get; set; }
	}
}
