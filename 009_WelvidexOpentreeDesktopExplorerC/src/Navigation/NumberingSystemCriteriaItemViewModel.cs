/*
 * Holds a numbering-system search criterion. The input type checks and carries the view id,
 * connection and cancellation token. The item view model uses them to build a number picker and to
 * address search reruns. Choosing a value reaches ValueHasChanged, which asks the owning view to
 * search again. SetDto and ToDto move Value into and out of NumberingSystemCriteriaItemDto, and
 * SetDto also rebuilds the shown text.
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
    /// <summary>
    /// Constructor arguments for the numbering-system item; every reference argument is checked for
    /// null before the item is built.
    /// </summary>
    public class NumberingSystemCriteriaItemViewModelInput
    {
        public ICriteriaContainerViewModel Container { get; }
        public Guid ViewId { get; }
        public IClusterModel Connection { get; }
        public CancellationToken CancellationToken { get; }

        public NumberingSystemCriteriaItemViewModelInput(ICriteriaContainerViewModel container, Guid viewId, IClusterModel connection, CancellationToken cancellationToken)
        {
            // A default Guid is rejected with ArgumentNullException, so every item has a view to
            // send its search messages to.
            if (viewId != default)
            {
                ViewId = viewId;
            } else
            {
                throw new ArgumentNullException(nameof(viewId));

            }
            Container = container ?? throw new ArgumentNullException(nameof(container));
            this.ViewId = viewId;
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            // The token is not checked, so CancellationToken.None is accepted.
            CancellationToken = cancellationToken;
        }
    }
    [IocType]
    internal class NumberingSystemCriteriaItemViewModel : AbstractCriteriaItem<CriteriaItemValueDto>, INumberingSystemCriteriaItemViewModel
    {
        private readonly INumberingSystemCriteriaItemViewModelAggregateService _ioc;
        private readonly NumberingSystemCriteriaItemViewModelInput _input;

        public ICommand ShowDialogCommand { get; }

        public NumberingSystemCriteriaItemViewModel(INumberingSystemCriteriaItemViewModelAggregateService ioc, NumberingSystemCriteriaItemViewModelInput input) : base(input?.Container)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
            this.DisplayValue = new EnterCriteriaDisplayValueViewModel();

            // CanExecute follows IsBusy, so the dialog command is disabled while the item is busy.
            ShowDialogCommand = new RelayCommand(o => ShowDialog(), o => !IsBusy);
        }

        protected override ICriteriaPicker<CriteriaItemValueDto> CreatePicker()
        {
            // The picker gets the same view id, connection and token as this item, but no keyword
            // id.
            return this._ioc.CreateNumberPickerViewModel(new NumberingSystemPickerViewModelInput(_input.ViewId, _input.Connection, _input.CancellationToken) );
        }
        protected override void ValueHasChanged()
        {
            // Any change of Value makes the view given by ViewId run its search again.
            _ioc.ApplicationMessenger.Send(new RunSearchMessage(true), _input.ViewId);
        }
        public void SetDto(ICriteriaItem item)
        {
            if (item is null)
            {
                throw new ArgumentNullException(nameof(item));
            }

            if (!(item is NumberingSystemCriteriaItemDto caDto))
            {
                // A DTO of another criteria type is refused with InvalidCastException rather than
                // ignored.
                throw new InvalidCastException("NumberingSystemCriteriaItemDto not found");
            }

            // A null value clears Value and resets the display to the placeholder.
            if (caDto.Value is null)
            {
                this.Value = null;
                this.DisplayValue = new EnterCriteriaDisplayValueViewModel();
                return;
            }

            this.Value = caDto.Value;
            // The display is built from the value, a CriteriaItemValueDto, which the display model
            // names directly.
            this.DisplayValue = new TextCritieraItemDisplayValueViewModel(caDto.Value);
        }

        public ICriteriaItem ToDto()
        {
            var caDto = new NumberingSystemCriteriaItemDto();
            // A null Value gives a DTO with a null Value, which SetDto turns back into the
            // placeholder.
            caDto.Value = this.Value;

            return caDto;
        }
    }
}
