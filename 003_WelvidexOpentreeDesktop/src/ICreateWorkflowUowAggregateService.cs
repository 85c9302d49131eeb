/*
 * IoC aggregate service whose one member, the ICoreModel, comes from the container.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
	[IocAggregateService]
	internal interface ICreateWorkflowUowAggregateService
	{
		public ICoreModel CoreModel { get; set; }
	}
}
