/*
 * Defines the input and the view model for the user criteria container. The input also carries a
 * UserListType, which the constructor forwards to the user criteria item with the view id,
 * connection and token before initializing the mode to Local. SetDto takes the first
 * UserCriteriaContainerDto across the saved conjunctions, or an empty default, then re-initializes
 * the mode and restores the item. ToDto rebuilds the DTO and passes it through the base
 * SetDtoValues.
 */
namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using Autofac.Extras.Bootstrap;
    using Welvidex.Opentree.Application;

    /// <summary>
    /// Immutable constructor arguments; UserListType is stored unchecked, while an empty view id, a
    /// null conjunction or a null connection throws ArgumentNullException.
    /// </summary>
    public class UserCriteriaContainerViewModelInput
    {
        public UserListType UserListType
        {
            get;
        }

        public IConjunctionViewModel Conjunction
        {
            get;
        }

        public Guid ViewId
        {
            get;
        }

        public IClusterModel Connection
        {
            get;
        }

        public CancellationToken CancellationToken
        {
            get;
        }

        public UserCriteriaContainerViewModelInput(UserListType userListType, IConjunctionViewModel conjunction, Guid viewId, IClusterModel connection, CancellationToken cancellationToken)
        {
            if (viewId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(viewId));
            }

            this.UserListType = userListType;
            this.Conjunction = conjunction ?? throw new ArgumentNullException(nameof(conjunction));
            this.ViewId = viewId;
            this.Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            this.CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class UserCriteriaContainerViewModel : AbstractCriteriaContainerViewModel, ICriteriaContainerDtoProvider, IUserCriteriaContainerViewModel
    {
        private readonly IUserCriteriaContainerViewModelAggregateService _ioc;
        private readonly UserCriteriaContainerViewModelInput _input;

        public UserCriteriaContainerViewModel(IUserCriteriaContainerViewModelAggregateService ioc, UserCriteriaContainerViewModelInput input)
            : base(ioc, input?.Conjunction, input.ViewId)
        {
            this._ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            this._input = input ?? throw new ArgumentNullException(nameof(input));
            // Only this container's item receives UserListType, alongside the owner, view id,
            // connection and token.
            this.CriteriaItem = this._ioc.CreateUserCriteriaItemViewModel(new UserCriteriaItemViewModelInput(this, this._input.UserListType, this._input.ViewId, this._input.Connection, this._input.CancellationToken));
            this.Initialize(UserMode.Local);
        }

        public void SetDto(IEnumerable<ConjunctionDto> conjunctionDtos)
        {
            if (conjunctionDtos == null)
            {
                throw new System.ArgumentNullException(nameof(conjunctionDtos));
            }

            // The default DTO with an empty item applies only when no conjunction holds a user
            // container.
            var userCriteriaContainerDto = new UserCriteriaContainerDto
            {
                CriteriaItem = new UserCriteriaItemDto()
            };

            // The break makes the first match win; with user containers in the second and third
            // conjunctions, the second one's is used.
            foreach (var conjunctionDto in conjunctionDtos)
            {
                if (conjunctionDto.CriteriaContainers.FirstOrDefault(x => x is UserCriteriaContainerDto) is UserCriteriaContainerDto userCriteria)
                {
                    userCriteriaContainerDto = userCriteria;
                    break;
                }
            }

            // The mode is initialized before the item receives its DTO.
            this.Initialize(userCriteriaContainerDto.CurrentMode);

            (this.CriteriaItem as ICriteriaItemDtoProvider)?.SetDto(userCriteriaContainerDto.CriteriaItem);
        }

        public CriteriaContainerDto ToDto()
        {
            // ModeEnum is cast back to UserMode, and the item serializes itself through
            // ICriteriaItemDtoProvider.
            var userCriteriaContainerDto = new UserCriteriaContainerDto
            {
                CurrentMode = (UserMode)this.CurrentMode.ModeEnum,
                CriteriaItem = (this.CriteriaItem as ICriteriaItemDtoProvider).ToDto()
            };

            return this.SetDtoValues(userCriteriaContainerDto);
        }
    }
}
