/*
 * Container-built aggregate carrying the ICoreModel dependency and nothing else.
 */
using Autofac.Extras.Bootstrap;

using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
	[IocAggregateService]
	interface IPostPromptForReferencePolicyActionUowAggregateService
	{
		ICoreModel CoreModel { get; set; }
	}
}
