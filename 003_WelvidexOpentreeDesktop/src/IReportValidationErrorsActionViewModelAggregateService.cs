/*
 * Holds the dependencies of the validation errors view model: Get and Post factories, each turning
 * its input object into an Owned instance, and the application messenger. A new aggregate is built
 * for each dependency.
 */
using System;

using Autofac.Extras.Bootstrap;

using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
	[IocAggregateService(InstanceScope = AggregateServiceInstanceScope.InstancePerDependency)]
	interface IReportValidationErrorsActionViewModelAggregateService
	{
		Func<ReportValidationErrorsActionGetUowInput, Owned<IReportValidationErrorsActionGetUow>> ReportValidationErrorsActionGetUow { get; set; }
		Func<ReportValidationErrorsActionPostUowInput, Owned<IReportValidationErrorsActionPostUow>> ReportValidationErrorsActionPostUow { get; set; }
		IApplicationMessenger ApplicationMessenger { get; set; }
	}
}
