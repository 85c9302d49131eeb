/*
 * Defines two container bundles, both derived from ICriteriaContainerViewModelAggregateService.
 * Each therefore inherits the messenger, the mode picker factory and the mode view model factory.
 * On top of those, each adds factories for the criteria items it hosts: the date-time bundle can
 * build single-date items and date-pair items, while the availability bundle builds availability
 * items.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core;
using Newtonsoft.Json;
using System;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    [IocAggregateService(AggregateServiceInstanceScope.PerCall)]
    interface IDateTimeCriteriaContainerViewModelAggregateService : ICriteriaContainerViewModelAggregateService
    {
        Func<DateTimeCriteriaItemViewModelInput, IDateTimeCriteriaItemViewModel> CreateDateTimeCriteriaItemViewModel { get; set; }
        /// <summary>
        /// Two factories sit side by side, so a date-time container can host either a single date
        /// or a date pair.
        /// </summary>
        Func<DateTimePairCriteriaItemViewModelInput, IDateTimePairCriteriaItemViewModel> CreateDateTimePairCriteriaItemViewModel { get; set; }
    }


    [IocAggregateService(AggregateServiceInstanceScope.PerCall)]
    interface IAvailabilityCriteriaContainerViewModelAggregateService : ICriteriaContainerViewModelAggregateService
    {
        Func<AvailabilityCriteriaItemViewModelInput, IAvailabilityCriteriaItemViewModel> CreateAvailabilityCriteriaItemViewModel { get; set; }
    }
}
