/*
 * Declares the view manager. An async Initialise takes a cluster connection and a cancellation
 * token, and view creation and closure are reported to the manager. View state, the available-task
 * manager and the user-task message manager are each looked up by view id. Its aggregate holds
 * factories for both of those managers.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Welvidex.Opentree.Desktop
{
    [IocAggregateService(AggregateServiceInstanceScope.Transient)]
    internal interface IViewManagerAggregateService
    {
        Func<AvailableTasksInput, IAvailableTaskManager> CreateAvailableTasks { get; set; }

        Func<UserTaskMessageManagerInput, IUserTaskMessageManager> CreateUserTaskMessageManager { get; set; }
    }

    public interface IViewManager
    {
        Task Initialise(IClusterModel connection, CancellationToken cancellationToken);
        ViewStateDto ViewState(Guid viewId);
        Task ViewCreated(CreateViewResponse _viewInformation);
        Task ViewClosed(Guid viewId);
        IAvailableTaskManager GetAvailableTaskManager(Guid viewId);
        IUserTaskMessageManager GetUserTaskMessageManager(Guid viewId);
    }
}
