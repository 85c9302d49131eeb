/*
 * Criterion whose value, a CriteriaItemValueDto, is chosen in a picker dialog created for the
 * cluster connection. The item starts with a prompt as its display. SetDto replaces the prompt
 * with a text display of the loaded group, or restores the prompt when the DTO has no value. Value
 * changes ask the owning view, by ViewId, to run its search again, and ToDto returns the current
 * value wrapped in IDLGroupCriteriaItemDto.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using System;
using System.Threading;
using System.Windows.Input;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using ICommand = System.Windows.Input.ICommand;
    /// <summary>
    /// Constructor arguments. Guid.Empty, a null container or a null connection throws
    /// ArgumentNullException, and the cancellation token is stored as given.
    /// </summary>
    public class IdlGroupCriteriaItemViewModelInput
    {
        public ICriteriaContainerViewModel Container { get; }

        public Guid ViewId { get; }

        public IClusterModel Connection { get; }

        public CancellationToken CancellationToken { get; }

        public IdlGroupCriteriaItemViewModelInput(ICriteriaContainerViewModel container, Guid viewId, IClusterModel connection, CancellationToken cancellationToken)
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

    [IocType(InstanceRegistrationType.Factory, IocExternalFactoryKey = typeof(IIdlGroupCriteriaItemViewModelAggregateService))]
    internal class IdlGroupCriteriaItemViewModel : AbstractCriteriaItem<CriteriaItemValueDto>, IIdlGroupCriteriaItemViewModel
    {
        private readonly IIdlGroupCriteriaItemViewModelAggregateService _ioc;
        private readonly IdlGroupCriteriaItemViewModelInput _input;

        public ICommand ShowDialogCommand { get; }

        public IdlGroupCriteriaItemViewModel(IIdlGroupCriteriaItemViewModelAggregateService ioc, IdlGroupCriteriaItemViewModelInput input) : base(input?.Container)
        {
            _ioc = ioc ?? throw new System.ArgumentNullException(nameof(ioc));
            _input = input ?? throw new System.ArgumentNullException(nameof(input));

            // Until a value is loaded, the item shows the prompt instead of a value.
            DisplayValue = new EnterCriteriaDisplayValueViewModel();

            // The dialog command is disabled while IsBusy is true.
            ShowDialogCommand = new RelayCommand(o => ShowDialog(), o => !IsBusy);
        }

        protected override ICriteriaPicker<CriteriaItemValueDto> CreatePicker()
        {
            // Each call builds a new picker input from the stored view id, connection and token,
            // so the picker uses the same cluster and cancellation as this item.
            return _ioc.CreateIdlGroupPickerViewModel(new IdlGroupPickerViewModelInput(_input.ViewId, _input.Connection, _input.CancellationToken));
        }

        protected override void ValueHasChanged()
        {
            _ioc.ApplicationMessenger.Send(new RunSearchMessage(true), _input.ViewId);
        }

        public void SetDto(ICriteriaItem item)
        {
            if (item == null)
            {
                throw new System.ArgumentNullException(nameof(item));
            }

            // A non-null item of the wrong type throws, while a null value just resets the display
            // to the prompt and clears the previous Value.
            IDLGroupCriteriaItemDto dto = item as IDLGroupCriteriaItemDto;
            if (dto == null)
            {
                throw new System.InvalidCastException("IDLGroupCriteriaItemDto not found");
            }

            // The previous Value is cleared here, so ToDto does not return an older group.
            if (dto.Value == null)
            {
                Value = null;
                DisplayValue = new EnterCriteriaDisplayValueViewModel();
            }
            else
            {
                Value = dto.Value;
                // The text display is built from the whole DTO, not only from its Value.
                DisplayValue = new TextCritieraItemDisplayValueViewModel(dto);
            }
        }

        public ICriteriaItem ToDto()
        {
            // A cleared criterion produces a DTO whose Value is null.
            return new IDLGroupCriteriaItemDto { Value = Value };
        }
    }
}
