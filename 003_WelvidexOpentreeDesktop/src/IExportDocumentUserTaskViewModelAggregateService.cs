using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core;
using System;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Dependencies for the export document user task view model, created fresh per aggregate.
    /// </summary>
    [IocAggregateService(AggregateServiceInstanceScope.NewInstancePerAggregate)]
    interface IExportDocumentUserTaskViewModelAggregateService
    {
        /// <summary>
        /// The message hub for issuing MVVM messages.
        /// </summary>
        IApplicationMessenger ApplicationMessenger { get; set; }

        /// <summary>
        /// Create a user task view model.
        /// </summary>
        Func<ExportDocumentUserTaskOverviewViewModelInput, IExportDocumentUserTaskOverviewViewModel> CreateUserTaskOverviewViewModel { get; set; }

        /// <summary>
        /// Create the activity view model for a specific command.
        /// </summary>
        Func<ActionViewModelInput, IocKey, IIocKeyedTypeResolver<IActionViewModel>> CreateActionViewModel { get; set; }
        /// <summary>
        /// Owned Uow that cancels the user task; dispose it after the request.
        /// </summary>
        Func<CancelUserTaskUowInput, Owned<ICancelUserTaskUow>> CancelUserTaskUow { get; set; }
    }
}
