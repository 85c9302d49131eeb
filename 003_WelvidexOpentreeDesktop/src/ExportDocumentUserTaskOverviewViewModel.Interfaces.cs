using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Dependencies for the export document overview, created fresh per aggregate. Keyed action
    /// view models are resolved by IocKey; the default factory supplies the action used when no
    /// keyed one applies.
    /// </summary>
    [IocAggregateService(InstanceScope = AggregateServiceInstanceScope.NewInstancePerAggregate)]
    interface IExportDocumentUserTaskOverviewViewModelAggregateService
    {
        /// <summary>
        /// The messenger for issuing MVVM messages.
        /// </summary>
        IApplicationMessenger ApplicationMessenger { get; set; }

        /// <summary>
        /// The manager for creating views.
        /// </summary>
        IViewManager ViewManager { get; set; }

        /// <summary>
        /// Create a child task view model.
        /// </summary>
        Func<ChildTaskViewModelInput, IChildTaskViewModel> CreateChildTaskViewModel { get; set; }

        /// <summary>
        /// Create the default overview action view model.
        /// </summary>
        Func<OverviewActionViewModelInput, IDefaultOverviewActionViewModel> CreateDefaultOverviewActionViewModel { get; set; }

        /// <summary>
        /// Create the overview action view model for a specific command.
        /// </summary>
        Func<OverviewActionViewModelInput, IocKey, IIocKeyedTypeResolver<IOverviewActionViewModel>> CreateOverviewActionViewModel { get; set; }
    }

    /// <summary>
    /// Overview listing the child tasks of an export document user task.
    /// </summary>
    interface IExportDocumentUserTaskOverviewViewModel : IViewModel, System.IDisposable
    {
        ObservableCollection<IChildTaskViewModel> ChildTasks { get; }

        /// <summary>
        /// Fills ChildTasks; call before the list is shown.
        /// </summary>
        Task Initialise();
    }
}
