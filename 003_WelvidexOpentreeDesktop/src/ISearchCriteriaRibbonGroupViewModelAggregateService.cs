/*
 * Dependencies of the search criteria ribbon group: the messenger, a unit of work in Owned that
 * fetches the available criteria, and a factory for criteria group view models.
 */
using System;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core;
using Welvidex.Opentree.Desktop.ExplorerControl.Navigation;

namespace Welvidex.Opentree.Desktop
{
    [IocAggregateService(AggregateServiceInstanceScope.InstancePerViewModel)]
    internal interface ISearchCriteriaRibbonGroupViewModelAggregateService
    {
        IApplicationMessenger ApplicationMessenger { get; set; }

        Func<GetAvailableSearchCriteriaUowInput, Owned<IGetAvailableSearchCriteriaUow>> GetAvailableSearchCriteriaUow { get; set; }

        Func<AvailableCriteriaGroupViewModelInput, IAvailableCriteriaGroupViewModel> CreateAvailableCriteriaGroupViewModel { get; set; }

        /// <summary>
        /// Single available criteria and actual criteria are built by key: the IocKey picks the
        /// type, and the call returns a resolver rather than the view model.
        /// </summary>
        Func<AvailableCriteriaViewModelInput, IocKey, IIocKeyedTypeResolver<IAvailableCriteriaViewModel>> CreateAvailableCriteriaViewModel { get; set; }

        Func<CriteriaViewModelInput, IocKey, IIocKeyedTypeResolver<ICriteriaViewModel>> CreateCriteriaViewModel { get; set; }
    }
}
