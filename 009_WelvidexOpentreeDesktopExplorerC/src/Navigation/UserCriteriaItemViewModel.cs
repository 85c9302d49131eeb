/*
 * Holds a user search criterion. The input adds a UserListType to the usual view id, connection
 * and token, and the item passes it on to the user picker it builds. A change of Value asks the
 * view to search again. SetDto and ToDto move Value into and out of UserCriteriaItemDto. The
 * constructor and the empty case of SetDto both show the user-specific placeholder.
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
    public class UserCriteriaItemViewModelInput
    {
        public ICriteriaContainerViewModel Container { get; }
        public UserListType UserListType { get; }
        public Guid ViewId { get; }
        public IClusterModel Connection { get; }
        public CancellationToken CancellationToken { get; }

        /// <summary>
        /// UserListType is stored unchecked; a default view id, a null container or a null
        /// connection throws ArgumentNullException.
        /// </summary>
        public UserCriteriaItemViewModelInput(ICriteriaContainerViewModel container, UserListType userListType, Guid viewId, IClusterModel connection, CancellationToken cancellationToken)
        {

            if (viewId == default) {
                throw new ArgumentNullException(nameof(viewId));

            }
            Container = container ?? throw new ArgumentNullException(nameof(container));
            UserListType = userListType;
            ViewId = viewId;
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }
    /// <summary>
    /// Placeholder for a user item with no chosen user; it adds no members.
    /// </summary>
    public class EmptyUserTextCriteriaDisplayValueViewModel : AbstractViewModel, IEmptyTextCriteriaItemDisplayValueViewModel
    {
    }

    [Autofac.Extras.Bootstrap.IocTypeAttribute]
    internal class UserCriteriaItemViewModel : AbstractCriteriaItem<CriteriaItemValueDto>, IUserCriteriaItemViewModel
    {
        private readonly IUserCriteriaItemViewModelAggregateService _ioc;
        private readonly UserCriteriaItemViewModelInput _input;

        public ICommand ShowDialogCommand { get; }

        public UserCriteriaItemViewModel(IUserCriteriaItemViewModelAggregateService ioc, UserCriteriaItemViewModelInput input) : base(input?.Container)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
            this.DisplayValue = new EmptyUserTextCriteriaDisplayValueViewModel();

            ShowDialogCommand = new RelayCommand(o => ShowDialog(), o => !IsBusy);
        }

        protected override ICriteriaPicker<CriteriaItemValueDto> CreatePicker()
        {
            // The input's UserListType goes to the picker along with this item's view id,
            // connection and token.
            return this._ioc.CreateUserPickerViewModel(new UserPickerViewModelInput(this._input.UserListType, this._input.ViewId, _input.Connection, _input.CancellationToken));
        }
        protected override void ValueHasChanged()
        {
            _ioc.ApplicationMessenger.Send(new RunSearchMessage(true), _input.ViewId);
        }

        public override bool HasValidSearchValue()
        {
            // Always valid, even when no user is chosen and Value is null.
            return true;

        }
        public void SetDto(ICriteriaItem item)
        {
            if (item is null)
            {
                throw new ArgumentNullException(nameof(item));
            }

            if (!(item is UserCriteriaItemDto caDto))
            {
                // Other criteria DTOs throw rather than being ignored.
                throw new InvalidCastException("UserCriteriaItemDto not found");
            }

            if (caDto.Value is null)
            {
                this.Value = null;
                // Uses the user placeholder, the same one the constructor sets, not
                // EnterCriteriaDisplayValueViewModel.
                this.DisplayValue = new EmptyUserTextCriteriaDisplayValueViewModel();
                return;
            }

            this.Value = caDto.Value;
            // The whole DTO is passed; DisplayName reads a UserCriteriaItemDto through Value.Name.
            this.DisplayValue = new TextCritieraItemDisplayValueViewModel(caDto);
        }

        public ICriteriaItem ToDto()
        {
            var caDto = new UserCriteriaItemDto();
            // A null Value gives a DTO that SetDto turns back into the placeholder.
            caDto.Value = this.Value;

            return caDto;
        }
    }
}
