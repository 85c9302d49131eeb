/*
 * Post-side aggregate declaring the same lone ICoreModel member as its Get pair.
 */
using Autofac.Extras.Bootstrap;

using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
	[IocAggregateService]
	interface IReportValidationErrorsActionPostUowAggregateService
	{
		ICoreModel CoreModel { get; set; }
	}
}
