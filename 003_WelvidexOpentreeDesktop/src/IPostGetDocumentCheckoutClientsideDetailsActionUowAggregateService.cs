/*
 * Aggregate with a single ICoreModel member, which the container fills in on resolution.
 */
using Autofac.Extras.Bootstrap;

using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
	[IocAggregateService]
	interface IPostGetDocumentCheckoutClientsideDetailsActionUowAggregateService
	{
		ICoreModel CoreModel { get; set; }
	}
}
