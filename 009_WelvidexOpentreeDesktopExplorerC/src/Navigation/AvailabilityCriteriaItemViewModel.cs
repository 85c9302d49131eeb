/*
 * Availability criterion that wraps an Availability in an AvailabilityViewModel, lets a picker
 * dialog change it and converts it to and from AvailabilityCriteriaItemDto. When ValueHasChanged
 * runs, it asks the view with the input's ViewId to run its search again through the application
 * messenger.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using System;
using System.Windows.Input;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using ICommand = System.Windows.Input.ICommand;
    /// <summary>
    /// Constructor arguments for AvailabilityCriteriaItemViewModel. The container must not be null,
    /// while the view id and the availability are stored as given.
    /// </summary>
    public class AvailabilityCriteriaItemViewModelInput
    {
        public ICriteriaContainerViewModel Container { get; }

        public Guid ViewId { get; }

        public Availability DocumentAvailability { get; }

        public AvailabilityCriteriaItemViewModelInput(ICriteriaContainerViewModel container, Guid viewId, Availability documentAvailability)
        {
            Container = container ?? throw new ArgumentNullException(nameof(container));
            ViewId = viewId;
            DocumentAvailability = documentAvailability;
        }
    }

    [IocType(InstanceRegistrationType.Factory, IocExternalFactoryKey = typeof(IAvailabilityCriteriaItemViewModelAggregateService))]
    internal class AvailabilityCriteriaItemViewModel : AbstractCriteriaItem<IAvailabilityViewModel>, IAvailabilityCriteriaItemViewModel
    {
        private readonly IAvailabilityCriteriaItemViewModelAggregateService _ioc;
        private readonly AvailabilityCriteriaItemViewModelInput _input;

        public ICommand ShowDialogCommand { get; }

        public AvailabilityCriteriaItemViewModel(IAvailabilityCriteriaItemViewModelAggregateService ioc, AvailabilityCriteriaItemViewModelInput input) : base(input?.Container)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
            // The dialog command is disabled while IsBusy is true.
            ShowDialogCommand = new RelayCommand(o => ShowDialog(), o => !IsBusy);

            // The starting value wraps the availability from the input, so Value is set before
            // GetDisplayValue or ToDto dereference it.
            Value = new AvailabilityViewModel(input.DocumentAvailability);
        }

        protected override ICriteriaPicker<IAvailabilityViewModel> CreatePicker()
        {
            return _ioc.CreateAvailabilityPickerViewModel();
        }

        protected override void ValueHasChanged()
        {
            // Sends RunSearchMessage(true) through the application messenger, addressed with the
            // ViewId from the input.
            _ioc.ApplicationMessenger.Send(new RunSearchMessage(true), _input.ViewId);
        }

        /// <summary>
        /// Returns the display of the wrapped AvailabilityViewModel, not the DisplayValue property.
        /// </summary>
        public override IViewModel GetDisplayValue()
        {
            return Value.DisplayValue;
        }

        /// <summary>
        /// Any availability, including the starting one, counts as a valid search value.
        /// </summary>
        public override bool HasValidSearchValue()
        {
            return true;
        }

        public void SetDto(ICriteriaItem item)
        {
            if (item == null)
            {
                throw new ArgumentNullException(nameof(item));
            }
            // A DTO for another criterion type throws InvalidCastException rather than being
            // ignored. A matching DTO replaces Value with a new wrapper around its availability.
            AvailabilityCriteriaItemDto dto = item as AvailabilityCriteriaItemDto;
            if (dto != null)
            {
                Value = new AvailabilityViewModel(dto.Value);
            }
            else
            {
                throw new InvalidCastException("AvailabilityCriteriaItemDto not found");
            }
        }

        public ICriteriaItem ToDto()
        {
            // Unwraps the AvailabilityViewModel, so the DTO carries the plain availability value.
            return new AvailabilityCriteriaItemDto { Value = Value.Value };
        }
    }
}
