/*
 * Supplies the organise ribbon group with the messenger, the view manager, and units of work for
 * starting a user task. Documents and folders are deleted through separate units of work with
 * separate inputs.
 */
using System;
using Autofac.Extras.Bootstrap;

using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
    [IocAggregateService(InstanceScope = AggregateServiceInstanceScope.Instance)]
    internal interface IOrganiseRibbonGroupViewModelAggregateService
    {
        IApplicationMessenger ApplicationMessenger { get; set; }
        Func<DeleteDocumentUowInput, Owned<IDeleteDocumentUow>> DeleteDocumentUow { get; set; }
        Func<DeleteFolderUowInput, Owned<IDeleteFolderUow>> DeleteFolderUow { get; set; }
        Func<StartUserTaskUowInput, Owned<IStartUserTaskUow>> StartUserTaskUow { get; set; }
        IViewManager ViewManager { get; set; }
    }
}
