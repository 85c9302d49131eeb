/*
 * Container-built aggregate whose one property hands out ICoreModel.
 */
using Autofac.Extras.Bootstrap;

using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
	[IocAggregateService]
	interface IPostSelectCopyFolderActionUowAggregateService
	{
		ICoreModel CoreModel { get; set; }
	}
}
