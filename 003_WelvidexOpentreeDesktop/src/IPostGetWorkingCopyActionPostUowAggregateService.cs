/*
 * Has the same single ICoreModel member as the Get aggregate just before it.
 */
using Autofac.Extras.Bootstrap;

using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
	[IocAggregateService]
	interface IPostGetWorkingCopyActionPostUowAggregateService
	{
		ICoreModel CoreModel { get; set; }
	}
}
