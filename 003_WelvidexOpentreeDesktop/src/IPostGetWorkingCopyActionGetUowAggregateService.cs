/*
 * Aggregate exposing only ICoreModel; its Post counterpart that follows has the same single
 * member.
 */
using Autofac.Extras.Bootstrap;

using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
	[IocAggregateService]
	interface IPostGetWorkingCopyActionGetUowAggregateService
	{
		ICoreModel CoreModel { get; set; }
	}
}
