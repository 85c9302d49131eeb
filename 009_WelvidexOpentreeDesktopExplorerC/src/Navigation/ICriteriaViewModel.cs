/*
 * Contract for a whole search criteria set. It keeps an observable list of conjunctions, each an
 * AND group of containers, and ShowOr controls the display of the OR joins between them. It can
 * create and remove conjunctions, report whether all values are valid, and convert the set to and
 * from a CriteriaDto. TypeDto exposes a runtime Type for that DTO. The base bundle provides
 * factories for conjunctions and for OR and X containers, and the availability bundle extends it
 * with availability, user and date-time container factories.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Core;
using Welvidex.Opentree.Desktop.Common;
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using ICommand = System.Windows.Input.ICommand;
    public interface ICriteriaViewModel : IViewModel
    {
        /// <summary>
        /// ObservableCollection raises change notifications, so bound views follow additions and
        /// removals of conjunctions.
        /// </summary>
        ObservableCollection<IConjunctionViewModel> Conjunctions { get; }

        bool MonitorCriteriaItemChange { get; }

        bool ShowOr { get; set; }

        Type TypeDto { get; }

        ICommand AddConjunctionCommand { get; }

        bool HasValidSearchValues();

        CriteriaDto GetCriteriaDto();

        void SetCriteriaDto(CriteriaDto criteriaDto);

        /// <summary>
        /// Builds a new conjunction around an existing criteria item view model.
        /// </summary>
        void CreateConjunction(ICriteriaItemViewModel criteria);

        void RemoveConjunction(IConjunctionViewModel conjunctionToRemove);

        /// <summary>
        /// Item-level change notification, which a container can forward to the criteria set.
        /// </summary>
        void ValueChanged(ICriteriaItemViewModel criteriaItem);
    }


    [IocAggregateService(AggregateServiceInstanceScope.PerCall)]
    interface ICriteriaViewModelAggregateService
    {
        /// <summary>
        /// The factory receives the parent criteria view model, which lines up with
        /// IConjunctionViewModel exposing its owning Criteria.
        /// </summary>
        Func<ICriteriaViewModel, IConjunctionViewModel> CreateConjunctionViewModel { get; set; }

        Func<OrCriteriaContainerViewModelInput, IOrCriteriaContainerViewModel> CreateOrCriteriaContainerViewModel { get; set; }

        Func<SelectedOrCriteriaItemViewModelInput, ISelectedOrCriteriaItemViewModel> CreateSelectedOrCriteriaItemViewModel { get; set; }

        Func<XCriteriaContainerViewModelInput, IXCriteriaContainerViewModel> CreateXCriteriaContainerViewModel { get; set; }
    }


    /// <summary>
    /// Derived bundle: it inherits every factory of the base bundle and adds three container
    /// factories.
    /// </summary>
    [IocAggregateService(AggregateServiceInstanceScope.PerCall)]
    interface IAvailabilityCriteriaViewModelAggregateService : ICriteriaViewModelAggregateService
    {
        Func<AvailabilityCriteriaContainerViewModelInput, IAvailabilityCriteriaContainerViewModel> CreateAvailabilityCriteriaContainerViewModel { get; set; }

        Func<UserCriteriaContainerViewModelInput, IUserCriteriaContainerViewModel> CreateUserCriteriaContainerViewModel { get; set; }

        Func<DateTimeCriteriaContainerViewModelInput, IDateTimeCriteriaContainerViewModel> CreateDateTimeCriteriaContainerViewModel { get; set; }
    }
}
