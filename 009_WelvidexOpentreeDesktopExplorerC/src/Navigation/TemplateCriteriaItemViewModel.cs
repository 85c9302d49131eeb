/*
 * Holds a template search criterion. The input carries the view id, connection and token; the item
 * builds a template picker from them and asks the view to search again when Value changes.
 * HasValidSearchValue decides whether the chosen template may take part in a search, with an Id of
 * -1 counting as no template. SetDto and ToDto move Value into and out of TemplateCriteriaItemDto,
 * and SetDto also rebuilds the shown text.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.ExplorerControl.Navigation;
using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Input;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using ICommand = System.Windows.Input.ICommand;
    public class TemplateCriteriaItemViewModelInput
    {
        public ICriteriaContainerViewModel Container { get; }
        public Guid ViewId { get; }
        public IClusterModel Connection { get; }
        public CancellationToken CancellationToken { get; }

        /// <summary>
        /// A default view id or a null connection throws ArgumentNullException; the container is
        /// stored as given.
        /// </summary>
        public TemplateCriteriaItemViewModelInput(ICriteriaContainerViewModel container, Guid viewId, IClusterModel connection, CancellationToken cancellationToken)
        {
            if (viewId == default)
            {
                throw new ArgumentNullException(nameof(viewId));

            }

            Container = container;
            ViewId = viewId;
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }
    [IocType]
    internal class TemplateCriteriaItemViewModel : AbstractCriteriaItem<CriteriaItemValueDto>, ITemplateCriteriaItemViewModel
    {
        private readonly ITemplateCriteriaItemViewModelAggregateService _ioc;
        private readonly TemplateCriteriaItemViewModelInput _input;

        public ICommand ShowDialogCommand { get; }

        public TemplateCriteriaItemViewModel(ITemplateCriteriaItemViewModelAggregateService ioc, TemplateCriteriaItemViewModelInput input) : base(input?.Container)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
            this.DisplayValue = new EnterCriteriaDisplayValueViewModel();

            // The dialog opens only while the item is not busy.
            ShowDialogCommand = new RelayCommand(o => ShowDialog(), o => !IsBusy);
        }

        protected override ICriteriaPicker<CriteriaItemValueDto> CreatePicker()
        {
            // Builds the picker with this item's view id, connection and token.
            return this._ioc.CreateTemplatePickerViewModel(new TemplatePickerViewModelInput(_input.ViewId, _input.Connection, _input.CancellationToken));
        }
        protected override void ValueHasChanged()
        {
            _ioc.ApplicationMessenger.Send(new RunSearchMessage(true), _input.ViewId);
        }
        public override IViewModel GetDisplayValue()
        {
            // Returns null whatever DisplayValue holds, so callers of GetDisplayValue get no
            // display model for this item.
            return null;
        }
        public override bool HasValidSearchValue()
        {
            // A missing template, or one whose Id is -1, is not a valid search value: Id 7 gives
            // true and Id -1 gives false.
            return Value != null && Value.Id != -1;
        }
        public void SetDto(ICriteriaItem item)
        {
            if (item is null)
            {
                throw new ArgumentNullException(nameof(item));
            }

            if (!(item is TemplateCriteriaItemDto caDto))
            {
                throw new InvalidCastException("TemplateCriteriaItemDto not found");
            }

            // A DTO with no value clears Value and puts the placeholder back.
            if (caDto.Value is null)
            {
                this.Value = null;
                this.DisplayValue = new EnterCriteriaDisplayValueViewModel();
                return;
            }

            this.Value = caDto.Value;
            // Built from this.Value after the assignment; as a CriteriaItemValueDto it makes
            // DisplayName show its Name.
            this.DisplayValue = new TextCritieraItemDisplayValueViewModel(this.Value);
        }

        public ICriteriaItem ToDto()
        {
            var caDto = new TemplateCriteriaItemDto();
            // A cleared item gives a DTO whose Value is null.
            caDto.Value = this.Value;

            return caDto;
        }
    }
}
