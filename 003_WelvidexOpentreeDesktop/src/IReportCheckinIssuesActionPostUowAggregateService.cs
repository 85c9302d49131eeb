/*
 * Post-side counterpart with the same single ICoreModel member as the Get aggregate.
 */
using Autofac.Extras.Bootstrap;

using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
	[IocAggregateService]
	interface IReportCheckinIssuesActionPostUowAggregateService
	{
		ICoreModel CoreModel { get; set; }
	}
}
