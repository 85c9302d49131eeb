/*
 * Builds the availability criterion of the navigation search and keeps each conjunction's
 * companion containers in step with the chosen availability. Every new conjunction gets one
 * availability container from the aggregate service, and AddLogicElements then runs on it. When an
 * availability item's value changes, CheckedIn strips the conjunction's user and date-time
 * containers. Any other value adds one of each if missing, both hidden by default and removable.
 * Every container created here receives the view id from _input, and the user container also
 * receives the connection and cancellation token.
 */
using System;
using System.Linq;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    [IocType(Key = "AvailabilityAvailableCriteriaViewModel")]
    class AvailabilityCriteriaViewModel : AbstractCriteriaViewModel, IAvailabilityCriteriaViewModel
    {
        #region Private Fields
        /// <summary>
        /// Typed as the availability aggregate service so its container factories are reachable;
        /// the same instance is also handed to the base constructor.
        /// </summary>
        private readonly IAvailabilityCriteriaViewModelAggregateService _ioc;
        private readonly CriteriaViewModelInput _input;
        #endregion Private Fields
        #region Public Properties
        public override Type TypeDto => typeof(AvailabilityCriteriaDto);
        #endregion Public Properties
        #region Public Constructors
        public AvailabilityCriteriaViewModel(IAvailabilityCriteriaViewModelAggregateService ioc, CriteriaViewModelInput input) : base(ioc)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
            MonitorCriteriaItemChange = true;
            Criteria = new AvailabilityCriteriaDto();
        }
        #endregion Public Constructors
        #region Protected Methods
        protected override void AddNewConjunction(IConjunctionViewModel newConjunction)
        {
            if (newConjunction == null) throw new ArgumentNullException(nameof(newConjunction));
            // The container keeps a reference to its conjunction, which ValueChanged later reads
            // back to find where to add or remove sibling containers.
            IAvailabilityCriteriaContainerViewModel container = _ioc.CreateAvailabilityCriteriaContainerViewModel(
                new AvailabilityCriteriaContainerViewModelInput(newConjunction, _input.ViewId)
            );
            newConjunction.CriteriaContainers.Add(container);
            AddLogicElements(newConjunction);
        }
        #endregion Protected Methods
        #region Public Methods
        public override void ValueChanged(ICriteriaItemViewModel criteriaItem)
        {
            if (criteriaItem == null) throw new ArgumentNullException(nameof(criteriaItem));
            // Items whose container is not an availability container are ignored. For the rest,
            // the item is cast to an availability item, and that cast throws InvalidCastException
            // if it is of another type.
            if (!(criteriaItem.CriteriaContainer is IAvailabilityCriteriaContainerViewModel availabilityCriteriaContainer)) return;
            IConjunctionViewModel conjunction = availabilityCriteriaContainer.Conjunction;
            IAvailabilityCriteriaItemViewModel availabilityCriteriaItem = (IAvailabilityCriteriaItemViewModel)criteriaItem;
            if (availabilityCriteriaItem.Value.Value == Availability.CheckedIn)
            {
                // ToList takes a snapshot of the matches so that removing them does not alter the
                // collection while it is being enumerated.
                foreach (var item in conjunction.CriteriaContainers.OfType<IUserCriteriaContainerViewModel>().ToList())
                    conjunction.CriteriaContainers.Remove(item);
                foreach (var item in conjunction.CriteriaContainers.OfType<IDateTimeCriteriaContainerViewModel>().ToList())
                    conjunction.CriteriaContainers.Remove(item);
                return;
            }
            // Shared insertion point for both new containers, where -1 means append. Example: with
            // index 2 and neither container present, the user container goes in at 2, index
            // becomes 3 and the date-time container goes in at 3, so the user container comes
            // first. If only the date-time container is missing, it goes in at 2.
            int index = GetUnselectedOrIndex(conjunction);
            if (conjunction.CriteriaContainers.OfType<IUserCriteriaContainerViewModel>().Any() == false)
            {
                IUserCriteriaContainerViewModel newCriteriaContainer =
                        _ioc.CreateUserCriteriaContainerViewModel(
                            new UserCriteriaContainerViewModelInput(UserListType.Availability,
                                conjunction, _input.ViewId, _input.Connection, _input.CancellationToken)
                );
                // Hidden by default and removable, unlike the availability container itself, whose
                // flags are left as created.
                newCriteriaContainer.VisibleByDefault = false;
                newCriteriaContainer.CanRemoveCriteria = true;
                if (index == -1)
                    conjunction.CriteriaContainers.Add(newCriteriaContainer);
                else
                    conjunction.CriteriaContainers.Insert(index++, newCriteriaContainer);
            }
            if (conjunction.CriteriaContainers.OfType<IDateTimeCriteriaContainerViewModel>().Any() == false)
            {
                IDateTimeCriteriaContainerViewModel newCriteriaContainer =
                        _ioc.CreateDateTimeCriteriaContainerViewModel(
                            new DateTimeCriteriaContainerViewModelInput(conjunction, _input.ViewId)
                );
                newCriteriaContainer.VisibleByDefault = false;
                newCriteriaContainer.CanRemoveCriteria = true;
                if (index == -1)
                    conjunction.CriteriaContainers.Add(newCriteriaContainer);
                else
                    conjunction.CriteriaContainers.Insert(index, newCriteriaContainer);
            }
        }
        #endregion Public Methods
    }
}
