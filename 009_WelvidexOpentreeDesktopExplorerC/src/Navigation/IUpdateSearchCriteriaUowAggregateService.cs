/*
 * Container-supplied ICoreModel for search-criteria updates, using the attribute's default
 * instance scope.
 */
using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    [IocAggregateService]
    internal interface IUpdateSearchCriteriaUowAggregateService
    {
        ICoreModel CoreModel { get; set; }


    }
}
