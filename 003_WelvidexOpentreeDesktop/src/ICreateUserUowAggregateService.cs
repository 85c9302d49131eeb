/*
 * IoC aggregate service with the ICoreModel as its only container-supplied member.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
	[IocAggregateService]
	internal interface ICreateUserUowAggregateService
	{
		public ICoreModel CoreModel { get; set; }
	}
}
