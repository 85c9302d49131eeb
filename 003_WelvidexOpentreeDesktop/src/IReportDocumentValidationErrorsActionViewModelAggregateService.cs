/*
 * Gathers the dependencies of the document validation errors view model: a Get and a Post factory,
 * each taking its own input type and returning an Owned instance, plus the messenger. It is
 * created per dependency.
 */
using System;

using Autofac.Extras.Bootstrap;

using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
	[IocAggregateService(InstanceScope = AggregateServiceInstanceScope.InstancePerDependency)]
	interface IReportDocumentValidationErrorsActionViewModelAggregateService
	{
		Func<ReportDocumentValidationErrorsActionGetUowInput, Owned<IReportDocumentValidationErrorsActionGetUow>> ReportDocumentValidationErrorsActionGetUow { get; set; }
		Func<ReportDocumentValidationErrorsActionPostUowInput, Owned<IReportDocumentValidationErrorsActionPostUow>> ReportDocumentValidationErrorsActionPostUow { get; set; }
		IApplicationMessenger ApplicationMessenger { get; set; }
	}
}
