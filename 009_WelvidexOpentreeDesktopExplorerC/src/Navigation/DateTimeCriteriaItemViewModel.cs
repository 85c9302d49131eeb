/*
 * Date criterion that holds a nullable DateTime. The Value override stores a new value and calls
 * ValueHasChanged only when it differs from the current one, and ValueHasChanged asks the owning
 * view, by ViewId, to run its search again. The constructor and SetDto write base.Value directly
 * and skip that override, so loading a starting or saved value sends no search request from this
 * class.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using System;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    /// <summary>
    /// Constructor arguments. Guid.Empty as the view id or a null container throws
    /// ArgumentNullException, and the date is kept as given.
    /// </summary>
    public class DateTimeCriteriaItemViewModelInput
    {
        public ICriteriaContainerViewModel Container { get; }

        public DateTime Value { get; }

        public Guid ViewId { get; }

        public DateTimeCriteriaItemViewModelInput(ICriteriaContainerViewModel container, Guid viewId, DateTime value)
        {
            if (viewId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(viewId));
            }
            ViewId = viewId;
            Container = container ?? throw new ArgumentNullException(nameof(container));
            Value = value;
        }
    }

    [IocType(InstanceRegistrationType.Factory, IocExternalFactoryKey = typeof(IDateTimeCriteriaItemViewModelAggregateService))]
    internal class DateTimeCriteriaItemViewModel : AbstractCriteriaItem<DateTime?>, IDateTimeCriteriaItemViewModel
    {
        private readonly IDateTimeCriteriaItemViewModelAggregateService _ioc;
        private readonly DateTimeCriteriaItemViewModelInput _input;

        public override DateTime? Value
        {
            get => base.Value;
            set
            {
                // Compares the full date and time, so changing just the time, e.g. 10:00 to 15:30
                // on the same day, stores the value and starts a search. Two nulls also
                // compare equal.
                if (Value == value)
                {
                    return;
                }
                base.Value = value;
                ValueHasChanged();
            }
        }

        public bool IsVisible
        {
            get => _isVisible;
            set
            {
                _isVisible = value;
                OnPropertyChanged(nameof(IsVisible));
            }
        }
        /// <summary>
        /// Items start visible. Setting IsVisible raises PropertyChanged on every assignment, even
        /// when the value is unchanged.
        /// </summary>
        private bool _isVisible = true;

        public DateTimeCriteriaItemViewModel(DateTimeCriteriaItemViewModelInput input, IDateTimeCriteriaItemViewModelAggregateService ioc) : base(input.Container)
        {
            _ioc = ioc;
            _input = input ?? throw new ArgumentNullException(nameof(input));
            // Uses base.Value, so building the item does not run the change check and search
            // request in the Value override.
            base.Value = input.Value;
        }

        protected override void ValueHasChanged()
        {
            _ioc.ApplicationMessenger.Send(new RunSearchMessage(true), _input.ViewId);
        }

        public override bool HasValidSearchValue()
        {
            // Only a cleared (null) date is invalid; any set date passes, including
            // DateTime.MinValue.
            return Value != null;
        }

        public void SetDto(ICriteriaItem item)
        {
            if (item == null)
            {
                throw new ArgumentNullException(nameof(item));
            }
            DateTimeCriteriaItemDto dto = item as DateTimeCriteriaItemDto;
            if (dto != null)
            {
                // Writing base.Value skips the equality check and the ValueHasChanged call in this
                // class's Value override.
                base.Value = dto.Value;
            }
            else
            {
                throw new InvalidCastException("DateTimeCriteriaItemDto not found");
            }
        }

        public ICriteriaItem ToDto()
        {
            // The DTO keeps the nullable value, so a cleared date is saved as null.
            return new DateTimeCriteriaItemDto { Value = Value };
        }
    }
}
