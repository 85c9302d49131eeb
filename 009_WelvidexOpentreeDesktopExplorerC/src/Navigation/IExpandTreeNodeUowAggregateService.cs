/*
 * Dependency bundle that gives the expand-tree-node unit of work the core model.
 */
using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    [IocAggregateService]
    interface IExpandTreeNodeUowAggregateService
    {
        ICoreModel CoreModel { get; set; }
    }
}
