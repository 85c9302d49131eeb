/*
 * Container-resolved aggregate exposing ICoreModel and nothing more.
 */
using Autofac.Extras.Bootstrap;

using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
	[IocAggregateService]
	interface IPostSelectCreationModeUowAggregateService
	{
		ICoreModel CoreModel { get; set; }
	}
}
