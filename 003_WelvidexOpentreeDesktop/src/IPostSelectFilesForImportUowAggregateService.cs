/*
 * Aggregate service carrying ICoreModel as its only container-built dependency.
 */
using Autofac.Extras.Bootstrap;

using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
	[IocAggregateService]
	interface IPostSelectFilesForImportUowAggregateService
	{
		ICoreModel CoreModel { get; set; }
	}
}
