/*
 * Gives the pane ribbon group the messenger and factories for document preview, document detail,
 * tasks and history view models.
 */
using System;
using Autofac.Extras.Bootstrap;

using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
    [IocAggregateService(InstanceScope = AggregateServiceInstanceScope.Instance)]
    internal interface IPaneRibbonGroupViewModelAggregateService
    {
        /// <summary>
        /// These factories return the view models directly rather than units of work wrapped in
        /// Owned.
        /// </summary>
        Func<DocumentPreviewViewModelInput, IDocumentPreviewViewModel> CreateDocumentPreviewViewModel { get; set; }
        Func<DocumentDetailViewModelInput, IDocumentDetailViewModel> CreateDocumentDetailViewModel { get; set; }
        Func<TasksViewModelInput, ITasksViewModel> CreateTasksViewModel { get; set; }
        Func<HistoryViewModelInput, IHistoryViewModel> CreateHistoryViewModel { get; set; }

        IApplicationMessenger ApplicationMessenger { get; set; }
    }
}
