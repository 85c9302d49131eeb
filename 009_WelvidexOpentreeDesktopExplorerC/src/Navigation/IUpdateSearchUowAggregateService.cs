/*
 * Container-supplied ICoreModel for search updates, using the attribute's default instance scope.
 */
using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    [IocAggregateService]
    internal interface IUpdateSearchUowAggregateService
    {
        ICoreModel CoreModel { get; set; }


    }
}
