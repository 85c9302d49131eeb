/*
 * Intent criterion whose CriteriaItemValueDto value is picked in a dialog bound to a cluster
 * connection, saved as IntentCriteriaItemDto and loaded back through SetDto. The display shows a
 * prompt until an intent with a non-blank name is loaded. When ValueHasChanged runs, it sends
 * RunSearchMessage(true) to the view given by ViewId.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;
using System;
using System.Windows.Input;
using System.Threading;
using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using ICommand = System.Windows.Input.ICommand;
    /// <summary>
    /// Constructor arguments. Guid.Empty, a null container or a null connection throws
    /// ArgumentNullException, and the token is stored as given.
    /// </summary>
    public class IntentCriteriaItemViewModelInput
    {
        public ICriteriaContainerViewModel Container { get; }

        public Guid ViewId { get; }

        public IClusterModel Connection { get; }

        public CancellationToken CancellationToken { get; }

        public IntentCriteriaItemViewModelInput(ICriteriaContainerViewModel container, Guid viewId, IClusterModel connection, CancellationToken cancellationToken)
        {
            if (viewId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(viewId));
            }

            Container = container ?? throw new System.ArgumentNullException(nameof(container));
            ViewId = viewId;
            Connection = connection ?? throw new System.ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    [IocType(InstanceRegistrationType.Factory, IocExternalFactoryKey = typeof(IIntentCriteriaItemViewModelAggregateService))]
    internal class IntentCriteriaItemViewModel : AbstractCriteriaItem<CriteriaItemValueDto>, IIntentCriteriaItemViewModel
    {
        private readonly IIntentCriteriaItemViewModelAggregateService _ioc;
        private readonly IntentCriteriaItemViewModelInput _input;

        public ICommand ShowDialogCommand { get; }

        public IntentCriteriaItemViewModel(IIntentCriteriaItemViewModelAggregateService ioc, IntentCriteriaItemViewModelInput input) : base(input?.Container)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));

            // A new item has no value yet, so it starts with the prompt.
            DisplayValue = new EnterCriteriaDisplayValueViewModel();

            // The dialog command is disabled while IsBusy is true.
            ShowDialogCommand = new RelayCommand(o => ShowDialog(), o => !IsBusy);
        }

        protected override ICriteriaPicker<CriteriaItemValueDto> CreatePicker()
        {
            // The picker input reuses this item's view id, connection and cancellation token.
            return _ioc.CreateIntentPickerViewModel(new IntentPickerViewModelInput(_input.ViewId, _input.Connection, _input.CancellationToken));
        }

        protected override void ValueHasChanged()
        {
            _ioc.ApplicationMessenger.Send(new RunSearchMessage(true), _input.ViewId);
        }

        public void SetDto(ICriteriaItem item)
        {
            if (item == null)
            {
                throw new ArgumentNullException(nameof(item));
            }

            IntentCriteriaItemDto dto = item as IntentCriteriaItemDto;
            if (dto == null)
            {
                // A DTO for another criterion type throws rather than being ignored.
                throw new System.InvalidCastException("IntentCriteriaItemDto not found");
            }

            // A blank name counts as no intent: the Value is cleared and only the prompt is
            // shown.
            if (dto.Value == null || string.IsNullOrWhiteSpace(dto.Value.Name))
            {
                Value = null;
                DisplayValue = new EnterCriteriaDisplayValueViewModel();
            }
            else
            {
                Value = dto.Value;
                // The text display is built from Value, which now holds the loaded intent with a
                // non-blank name.
                DisplayValue = new TextCritieraItemDisplayValueViewModel(Value);
            }
        }

        public ICriteriaItem ToDto()
        {
            // After a blank load Value is null, so a name of only spaces is saved as a DTO with a
            // null Value, not written back as spaces.
            return new IntentCriteriaItemDto { Value = Value };
        }
    }
}
