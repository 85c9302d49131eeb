/*
 * Aggregate that declares one member, ICoreModel, for the container to provide.
 */
using Autofac.Extras.Bootstrap;

using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
	[IocAggregateService]
	interface IPostSelectDocumentApproverActionUowAggregateService
	{
		ICoreModel CoreModel { get; set; }
	}
}
