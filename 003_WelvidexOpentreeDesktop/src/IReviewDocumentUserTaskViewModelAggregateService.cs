/*
 * Dependencies of the review document user task view model: the messenger, a factory for its
 * overview view model, and a keyed factory that returns an action view model resolver.
 */
using System;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
    [IocAggregateService(AggregateServiceInstanceScope.InstancePerViewModel)]
    internal interface IReviewDocumentUserTaskViewModelAggregateService
    {
        IApplicationMessenger ApplicationMessenger{ get; set; }

        Func<ReviewDocumentUserTaskOverviewViewModelInput, IReviewDocumentUserTaskOverviewViewModel> CreateUserTaskOverviewViewModel { get; set; }

        Func<ActionViewModelInput, IocKey, IIocKeyedTypeResolver<IActionViewModel>> CreateActionViewModel { get; set; }

        /// <summary>
        /// In Autofac's Owned convention, each call gives a new cancel unit of work that the caller
        /// must dispose.
        /// </summary>
        Func<CancelUserTaskUowInput, Owned<ICancelUserTaskUow>> CancelUserTaskUow { get; set; }
    }
}
