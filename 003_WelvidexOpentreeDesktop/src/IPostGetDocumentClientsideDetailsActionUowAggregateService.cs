/*
 * Aggregate service providing ICoreModel, the one dependency it declares.
 */
using Autofac.Extras.Bootstrap;

using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
	[IocAggregateService]
	interface IPostGetDocumentClientsideDetailsActionUowAggregateService
	{
		ICoreModel CoreModel { get; set; }
	}
}
