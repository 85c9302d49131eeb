/*
 * Declares the task presenter view model, which shows one task identity with an augmentor view
 * model and a list of user task view models extended through AddUserTask, and its aggregate
 * service.
 */
namespace Welvidex.Opentree.Desktop
{
    using System;
    using System.Collections.ObjectModel;
    using System.Threading.Tasks;
    using Autofac.Extras.Bootstrap;
    using Welvidex.Opentree.Application;
    using Welvidex.Opentree.Desktop.Common;
    using Welvidex.Opentree.Desktop.Core;

    public interface ITaskPresenterViewModel : IViewModel
    {
        TaskIdentityDto TaskIdentity { get; }

        ITaskAugmentorViewModel Augmentor { get; }

        ObservableCollection<IUserTaskViewModel> UserTasks { get; }

        Task Initialise();

        Task AddUserTask(UserTaskDto userTask);
    }

    [IocAggregateService(AggregateServiceInstanceScope.PerDependency)]
    internal interface ITaskPresenterViewModelAggregateService
    {
        IApplicationMessenger ApplicationMessenger { get; set; }

        /// <summary>
        /// Keyed resolvers let a user task view model or augmentor be chosen by IocKey, while the
        /// basic factories build the plain variants from the same input types.
        /// </summary>
        Func<UserTaskViewModelInput, IocKey, IIocKeyedTypeResolver<IUserTaskViewModel>> CreateUserTaskViewModel{ get; set; }

        Func<UserTaskViewModelInput, IBasicUserTaskViewModel> CreateBasicUserTaskViewModel{ get; set; }

        Func<TaskAugmentorViewModelInput, IocKey, IIocKeyedTypeResolver<ITaskAugmentorViewModel>> CreateTaskAugmentor{ get; set; }

        Func<TaskAugmentorViewModelInput, IBasicTaskAugmentorViewModel> CreateBasicTaskAugmentor{ get; set; }
    }
}
