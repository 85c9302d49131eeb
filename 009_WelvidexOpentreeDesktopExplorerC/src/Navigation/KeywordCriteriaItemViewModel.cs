/*
 * Keeps one keyword-value search criterion for a view. The user picks a value through a picker
 * built for the input's keyword, and each change asks that view to run its search again. SetDto
 * loads a stored KeywordValueCriteriaItemDto into Value and the shown text. ToDto writes Value
 * back into a new DTO, so the two form a save and restore pair.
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
    [IocType]
    internal class KeywordCriteriaItemViewModel : AbstractCriteriaItem<CriteriaItemValueDto>, IKeywordCriteriaItemViewModel
    {
        private readonly IKeywordCriteriaItemViewModelAggregateService _ioc;
        private readonly KeywordCriteriaItemViewModelInput _input;

        public ICommand ShowDialogCommand { get; }

        /// <summary>
        /// Passing input?.Container lets the base constructor run before input is checked; a null
        /// input still ends in ArgumentNullException here.
        /// </summary>
        public KeywordCriteriaItemViewModel(IKeywordCriteriaItemViewModelAggregateService ioc, KeywordCriteriaItemViewModelInput input) : base(input?.Container)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
            this.DisplayValue = new EnterCriteriaDisplayValueViewModel();

            // The dialog can be opened only while the item is not busy; ShowDialog comes from the
            // base class.
            ShowDialogCommand = new RelayCommand(o => ShowDialog(), o => !IsBusy);
        }

        protected override ICriteriaPicker<CriteriaItemValueDto> CreatePicker()
        {
            // Unlike the other picker items, this one also passes the keyword id, so the picker is
            // tied to one keyword.
            return this._ioc.CreateKeywordValuePickerViewModel(new KeywordValuePickerViewModelInput(_input.ViewId, _input.KeywordId, _input.Connection, _input.CancellationToken));
        }
        protected override void ValueHasChanged()
        {
            // The message is sent for this view's id, so only the view that owns this criterion
            // runs its search again.
            _ioc.ApplicationMessenger.Send(new RunSearchMessage(true), _input.ViewId);
        }

        public void SetDto(ICriteriaItem item)
        {
            if (item is null)
            {
                throw new ArgumentNullException(nameof(item));
            }

            if (!(item is KeywordValueCriteriaItemDto caDto))
            {
                throw new InvalidCastException("KeywordValueCriteriaItemDto not found");
            }

            // A value with a blank name is treated as no value: the item clears its Value and
            // shows the "enter criteria" placeholder.
            if (caDto.Value is null || String.IsNullOrWhiteSpace(caDto.Value.Name))
            {
                this.Value = null;
                this.DisplayValue = new EnterCriteriaDisplayValueViewModel();
                return;
            }

            this.Value = caDto.Value;
            // The display model gets the whole DTO, not just its value; its DisplayName reads a
            // KeywordValueCriteriaItemDto through Value.Name.
            this.DisplayValue = new TextCritieraItemDisplayValueViewModel(caDto);
        }

        public ICriteriaItem ToDto()
        {
            var caDto = new KeywordValueCriteriaItemDto();
            // A cleared item gives a DTO whose Value is null, which SetDto turns back into the
            // placeholder.
            caDto.Value = this.Value;

            return caDto;
        }
    }
}
