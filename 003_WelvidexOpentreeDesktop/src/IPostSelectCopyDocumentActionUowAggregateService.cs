/*
 * Aggregate service exposing ICoreModel as its only container-resolved member.
 */
using Autofac.Extras.Bootstrap;

using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
	[IocAggregateService]
	interface IPostSelectCopyDocumentActionUowAggregateService
	{
		ICoreModel CoreModel { get; set; }
	}
}
