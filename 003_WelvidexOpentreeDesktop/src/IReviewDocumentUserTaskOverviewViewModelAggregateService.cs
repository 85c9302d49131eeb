/*
 * Dependencies of the user task overview view model: the messenger, the view manager, and
 * factories for child task view models and overview action view models.
 */
using System;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
    [IocAggregateService(AggregateServiceInstanceScope.InstancePerViewModel)]
    internal interface IReviewDocumentUserTaskOverviewViewModelAggregateService
    {
        IApplicationMessenger ApplicationMessenger { get; set; }

        IViewManager ViewManager { get; set; }

        Func<ChildTaskViewModelInput, IChildTaskViewModel> CreateChildTaskViewModel { get; set; }

        Func<OverviewActionViewModelInput, IDefaultOverviewActionViewModel> CreateDefaultOverviewActionViewModel { get; set; }

        /// <summary>
        /// Actions can be built two ways: directly as the default action view model, or by key,
        /// where the IocKey picks the type and the result is a resolver, not the view model itself.
        /// </summary>
        Func<OverviewActionViewModelInput, IocKey, IIocKeyedTypeResolver<IOverviewActionViewModel>> CreateOverviewActionViewModel { get; set; }
    }
}
