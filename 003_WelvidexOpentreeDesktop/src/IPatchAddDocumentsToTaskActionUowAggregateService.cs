/*
 * An aggregate service that gives the patch unit of work for adding documents to a task access to
 * the core model.
 */
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.ExplorerControl;

using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop
{
    [IocAggregateService]
    internal interface IPatchAddDocumentsToTaskActionUowAggregateService
    {
        ICoreModel CoreModel { get; set; }
    }
}
