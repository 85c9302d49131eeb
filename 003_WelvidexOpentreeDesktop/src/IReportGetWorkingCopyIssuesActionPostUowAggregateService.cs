/*
 * Post-side aggregate, matching its Get pair, with ICoreModel as its only member.
 */
using Autofac.Extras.Bootstrap;

using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
	[IocAggregateService]
	interface IReportGetWorkingCopyIssuesActionPostUowAggregateService
	{
		ICoreModel CoreModel { get; set; }
	}
}
