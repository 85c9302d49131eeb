/*
 * IoC aggregate service supplying the ICoreModel to the get unit of work for copying basic folder
 * details.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
   [IocAggregateService]
   internal interface ICopyBasicFolderDetailsActionGetUowAggregateService
   {
	   public ICoreModel CoreModel { get; set; }
   }
}
