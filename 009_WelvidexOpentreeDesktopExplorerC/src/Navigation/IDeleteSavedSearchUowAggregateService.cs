/*
 * Dependency bundle that gives the delete-saved-search unit of work access to the core model.
 */
using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    [IocAggregateService]
    interface IDeleteSavedSearchUowAggregateService
    {
        ICoreModel CoreModel { get; set; }
    }
}
