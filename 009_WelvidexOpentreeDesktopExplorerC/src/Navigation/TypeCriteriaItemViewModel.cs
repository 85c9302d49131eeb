/*
 * Holds a file-type search criterion. The input checks and carries the container, view id,
 * connection and token, and the item uses them to build a file-type picker and to address search
 * reruns. A new value chosen in the picker reaches ValueHasChanged, which asks the view to search
 * again. SetDto and ToDto move Value into and out of FileTypeCriteriaItemDto, and SetDto also sets
 * the shown text.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.ExplorerControl.Navigation;
using System;
using System.Threading;
using System.Windows.Input;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using ICommand = System.Windows.Input.ICommand;
    public class TypeCriteriaItemViewModelInput
    {
        public ICriteriaContainerViewModel Container { get; }
        public Guid ViewId { get; }
        public IClusterModel Connection { get; }
        public CancellationToken CancellationToken { get; }

        /// <summary>
        /// A default view id, a null container or a null connection throws ArgumentNullException;
        /// the token may be None.
        /// </summary>
        public TypeCriteriaItemViewModelInput(ICriteriaContainerViewModel container, Guid viewId, IClusterModel connection, CancellationToken cancellationToken)
        {

            if (viewId == default) {
                throw new ArgumentNullException(nameof(viewId));

            }
            Container = container ?? throw new ArgumentNullException(nameof(container));
            ViewId = viewId;
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class TypeCriteriaItemViewModel : AbstractCriteriaItem<CriteriaItemValueDto>, ITypeCriteriaItemViewModel
    {
        private readonly ITypeCriteriaItemViewModelAggregateService _ioc;
        private readonly TypeCriteriaItemViewModelInput _input;

        public  ICommand ShowDialogCommand { get; }

        public TypeCriteriaItemViewModel(ITypeCriteriaItemViewModelAggregateService ioc, TypeCriteriaItemViewModelInput input) : base(input?.Container)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
            // Starts on the placeholder until SetDto or the picker supplies a value.
            this.DisplayValue = new EnterCriteriaDisplayValueViewModel();

            // The dialog is enabled only while IsBusy is false.
            ShowDialogCommand = new RelayCommand(o => ShowDialog(), o => !IsBusy);
        }

        protected override ICriteriaPicker<CriteriaItemValueDto> CreatePicker()
        {
            // The picker gets the same view id, connection and token as this item.
            return this._ioc.CreateFiletypePickerViewModel(new FiletypePickerViewModelInput(_input.ViewId,_input.Connection,_input.CancellationToken));
        }
        protected override  void ValueHasChanged()
        {
            // The message is addressed to ViewId, so only this item's view runs its search again.
            _ioc.ApplicationMessenger.Send(new RunSearchMessage(true), _input.ViewId);
        }

        public  void SetDto(ICriteriaItem item)
        {
            if (item is null)
            {
                throw new ArgumentNullException(nameof(item));
            }

            if (!(item is FileTypeCriteriaItemDto caDto))
            {
                // A DTO of any other criteria type throws instead of being skipped.
                throw new InvalidCastException("FileTypeCriteriaItemDto not found");
            }

            // When stored criteria has no file type, the Value is cleared and the placeholder
            // is shown.
            if (caDto.Value is null)
            {
                this.Value = null;
                this.DisplayValue = new EnterCriteriaDisplayValueViewModel();
                return;
            }

            this.Value = caDto.Value;
            // The value itself is shown, so DisplayName returns its Name.
            this.DisplayValue = new TextCritieraItemDisplayValueViewModel(caDto.Value);
        }

        public  ICriteriaItem ToDto()
        {
            var caDto = new FileTypeCriteriaItemDto();
            // A null Value round-trips: SetDto turns it back into the placeholder.
            caDto.Value = this.Value;

            return caDto;
        }
    }
}
