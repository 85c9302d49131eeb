/*
 * IoC aggregate service carrying one dependency, the ICoreModel, resolved by the container.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
	[IocAggregateService]
	internal interface ICreateTeamUowAggregateService
	{
		public ICoreModel CoreModel { get; set; }
	}
}
