/*
 * Get-side aggregate whose single property supplies ICoreModel from the container.
 */
using Autofac.Extras.Bootstrap;

using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
	[IocAggregateService]
	interface IReportValidationErrorsActionGetUowAggregateService
	{
		ICoreModel CoreModel { get; set; }
	}
}
