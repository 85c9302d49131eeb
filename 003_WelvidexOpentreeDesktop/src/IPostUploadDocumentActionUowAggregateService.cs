/*
 * Aggregate service whose one property hands its consumer the ICoreModel instance.
 */
using Autofac.Extras.Bootstrap;

using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
	[IocAggregateService]
	interface IPostUploadDocumentActionUowAggregateService
	{
		ICoreModel CoreModel { get; set; }
	}
}
