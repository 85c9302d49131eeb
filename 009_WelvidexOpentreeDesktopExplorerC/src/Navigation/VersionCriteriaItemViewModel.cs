/*
 * Holds a version search criterion inside a version criteria container. The input supplies the
 * container, view id, connection and token. The item builds a version picker from them and asks
 * the view to search again when Value changes. SetDto and ToDto move Value into and out of
 * VersionCriteriaItemDto and keep the shown text in step with it.
 */
using Welvidex.Opentree.Application;
using System;
using System.Windows.Input;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;
namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using ICommand = System.Windows.Input.ICommand;
    [IocType]
    internal class VersionCriteriaItemViewModel : AbstractCriteriaItem<CriteriaItemValueDto>, IVersionCriteriaItemViewModel
    {
        #region Private Fields
        private readonly IVersionCriteriaItemViewModelAggregateService _ioc;
        private readonly VersionCriteriaItemViewModelInput _input;
        #endregion Private Fields
        #region Public Properties
        public ICommand ShowDialogCommand { get; }
        #endregion Public Properties
        #region Public Constructors
        /// <summary>
        /// input?.Container is an IVersionCriteriaContainerViewModel handed to the base; input
        /// itself is checked only after the base constructor runs.
        /// </summary>
        public VersionCriteriaItemViewModel(IVersionCriteriaItemViewModelAggregateService ioc, VersionCriteriaItemViewModelInput input) : base(input?.Container)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
            DisplayValue = new EnterCriteriaDisplayValueViewModel();
            // The dialog opens only while IsBusy is false.
            ShowDialogCommand = new RelayCommand(o =>
            {
                ShowDialog();
            }, o => !IsBusy);
        }
        #endregion Public Constructors
        #region Protected Methods
        /// <summary>
        /// The picker shares this item's view id, connection and token.
        /// </summary>
        protected override ICriteriaPicker<CriteriaItemValueDto> CreatePicker()
            => _ioc.CreateVersionPickerViewModel(new VersionPickerViewModelInput(_input.ViewId, _input.Connection, _input.CancellationToken));
        protected override void ValueHasChanged()
        {
            _ioc.ApplicationMessenger.Send(new RunSearchMessage(true), _input.ViewId);
        }
        #endregion Protected Methods
        public void SetDto(ICriteriaItem item)
        {
            if (item == null) throw new ArgumentNullException(nameof(item));
            // The as cast gives null for any other type, and the next line turns that into
            // InvalidCastException.
            Welvidex.Opentree.Application.VersionCriteriaItemDto dto = item as Welvidex.Opentree.Application.VersionCriteriaItemDto;
            if (dto == null) throw new InvalidCastException($"{nameof(Welvidex.Opentree.Application.VersionCriteriaItemDto)} not found");
            // A DTO without a value clears Value and resets the display to the placeholder.
            if (dto.Value == null)
            {
                Value = null;
                DisplayValue = new EnterCriteriaDisplayValueViewModel();
                return;
            }
            Value = dto.Value;
            // Built from Value, a CriteriaItemValueDto, so DisplayName returns its Name.
            DisplayValue = new TextCritieraItemDisplayValueViewModel(Value);
        }
        public ICriteriaItem ToDto()
        {
            VersionCriteriaItemDto item = new VersionCriteriaItemDto();
            // A cleared item writes a null Value.
            item.Value = Value;
            return item;
        }
    }
}
