/*
 * Declares the overview view model for a send-for-review user task, holding child task view models
 * and an asynchronous Initialise, and its aggregate service with the messenger, view manager and
 * factories for child tasks and overview actions.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using GalaSoft.MvvmLight;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
    public interface ISendForReviewUserTaskOverviewViewModel : IViewModel
    {
        ObservableCollection<IChildTaskViewModel> ChildTasks { get; }

        Task Initialise();
    }

    [IocAggregateService(InstanceScope = AggregateServiceInstanceScope.PerDependency)]
    internal interface ISendForReviewUserTaskOverviewViewModelAggregateService
    {
        IApplicationMessenger ApplicationMessenger { get; set; }

        IViewManager ViewManager { get; set; }

        Func<ChildTaskViewModelInput, IChildTaskViewModel> CreateChildTaskViewModel { get; set; }

        Func<OverviewActionViewModelInput, IDefaultOverviewActionViewModel> CreateDefaultOverviewActionViewModel { get; set; }

        /// <summary>
        /// Returns a keyed resolver rather than an instance, so a specific overview action type can
        /// be chosen by IocKey, with a separate factory for the default overview action.
        /// </summary>
        Func<OverviewActionViewModelInput, IocKey, IIocKeyedTypeResolver<IOverviewActionViewModel>> CreateOverviewActionViewModel { get; set; }
    }
}
