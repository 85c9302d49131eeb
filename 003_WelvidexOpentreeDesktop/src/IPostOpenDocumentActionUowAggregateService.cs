/*
 * Aggregate that exposes ICoreModel as its only container-supplied dependency.
 */
using Autofac.Extras.Bootstrap;

using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
	[IocAggregateService]
	interface IPostOpenDocumentActionUowAggregateService
	{
		ICoreModel CoreModel { get; set; }
	}
}
