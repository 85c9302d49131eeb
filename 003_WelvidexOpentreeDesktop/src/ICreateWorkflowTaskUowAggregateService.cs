/*
 * IoC aggregate service exposing one ICoreModel dependency for the container to supply.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
	[IocAggregateService]
	internal interface ICreateWorkflowTaskUowAggregateService
	{
		
		public ICoreModel CoreModel { get; set; }
	}
}
