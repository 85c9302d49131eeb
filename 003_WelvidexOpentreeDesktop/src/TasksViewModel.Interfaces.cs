/*
 * Declares the side panel tasks view model, which is disposable, holds task presenter view models
 * and initialises asynchronously, and its aggregate service with the messenger, view manager and a
 * task presenter factory.
 */
namespace Welvidex.Opentree.Desktop
{
    using System;
    using System.Collections.ObjectModel;
    using System.Threading.Tasks;
    using Autofac.Extras.Bootstrap;
    using Welvidex.Opentree.Desktop.Common;
    using Welvidex.Opentree.Desktop.Core;
    using Welvidex.Opentree.Desktop.ExplorerControl.SidePanel;

    public interface ITasksViewModel : IDisplayInSidePanelViewModel, System.IDisposable
    {
        ObservableCollection<ITaskPresenterViewModel> TaskPresenters { get; }

        Task Initialise();
    }

    [IocAggregateService(AggregateServiceInstanceScope.PerDependency)]
    internal interface ITasksViewModelAggregateService
    {
        IApplicationMessenger ApplicationMessenger { get; set; }

        IViewManager ViewManager { get; set; }

        Func<TaskPresenterViewModelInput, ITaskPresenterViewModel> CreateTaskPresenterViewModel { get; set; }
    }
}
