/*
 * Aggregate for the checkout-issues overview: Get and Post factories, each mapping its input to an
 * Owned instance, plus the application messenger. Its InstancePerDependency scope gives every
 * consumer a fresh aggregate.
 */
using System;

using Autofac.Extras.Bootstrap;

using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
	[IocAggregateService(AggregateServiceInstanceScope.InstancePerDependency)]
	interface IReportCheckoutIssuesOverviewActionViewModelAggregateService
	{
		Func<ReportCheckoutIssuesActionGetUowInput, Owned<IReportCheckoutIssuesActionGetUow>> ReportCheckoutIssuesActionGetUow { get; set; }
		Func<ReportCheckoutIssuesActionPostUowInput, Owned<IReportCheckoutIssuesActionPostUow>> ReportCheckoutIssuesActionPostUow { get; set; }
		IApplicationMessenger ApplicationMessenger { get; set; }
	}
}
