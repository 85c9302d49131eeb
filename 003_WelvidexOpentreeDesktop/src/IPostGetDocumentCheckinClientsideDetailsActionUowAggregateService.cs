/*
 * Container-built aggregate that carries only the ICoreModel dependency.
 */
using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop
{
	[IocAggregateService]
	interface IPostGetDocumentCheckinClientsideDetailsActionUowAggregateService
	{
		ICoreModel CoreModel { get; set; }
	}
}
