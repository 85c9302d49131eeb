/*
 * IoC aggregate service whose only member, the ICoreModel, the container fills.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
	[IocAggregateService]
	internal interface IDeleteFolderUowAggregateService
	{
		public ICoreModel CoreModel { get; set; }
	}
}
