/*
 * Tags a one-member aggregate service supplying a settable ICoreModel, with no scope argument
 * given.
 */
namespace Welvidex.Opentree.Desktop.ExplorerControl.GridView
{
  using Autofac.Extras.Bootstrap;

  [IocAggregateService]
  internal interface IGetViewContentUowAggregateService
  {
    ICoreModel CoreModel { get; set; }
  }
}
