/*
 * Backs the editable view of a single role: its name and description, its members and its rights.
 * Edits reach the role model through _input, and each command persists its change by running a
 * unit of work built by _ioc with the input's team, role, connection and cancellation token. After
 * a member or right changes, the local lists are updated through the dispatcher and the
 * "available" lists are rebuilt from the full user and right sets on
 * TeamsSettingsContentViewModel. The Dto objects hold the last saved name and description, which
 * lets the save commands skip unchanged values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Identity;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    [IocType]
    internal class ManageRoleItemViewModel : AbstractViewModel, IManageRoleItemViewModel
    {
        /// <summary>
        /// Supplies the unit-of-work factories that persist every role change.
        /// </summary>
        private readonly IManageRoleItemViewModelAggregateService _ioc;
        /// <summary>
        /// Carries the role being edited, the connection, the cancellation token and the delete
        /// command.
        /// </summary>
        private readonly ManageRoleItemViewModelInput _input;
        private bool _hasNameFocus;
        private bool _isExpanded;
        private bool _memberListIsOpen;
        private bool _rightListIsOpen;

        public bool HasNameFocus
        {
            get { return _hasNameFocus; }
            set
            {
                _hasNameFocus = value;
                OnPropertyChanged(nameof(HasNameFocus));
            }
        }

        public string Name
        {
            // Reads and writes the role model directly, so an edit is not persisted until SaveName
            // compares it with RoleDto.Name.
            get { return _input.RoleModel.Name; }
            set
            {
                _input.RoleModel.Name = value;
                OnPropertyChanged(nameof(Name));
            }
        }

        public string Description
        {
            get { return _input.RoleModel.Description; }
            set
            {
                _input.RoleModel.Description = value;
                OnPropertyChanged(nameof(Description));
            }
        }

        public bool IsEmpty
        {
            // Is true only when the role is expanded and WorkflowRights exists with zero items; a
            // null WorkflowRights makes the comparison false.
            get { return WorkflowRights?.Items.Count == 0 && IsExpanded; }
        }

        public bool IsExpanded
        {
            get { return _isExpanded; }
            set
            {
                _isExpanded = value;
                OnPropertyChanged(nameof(IsExpanded));
                // IsEmpty depends on IsExpanded, so its binding is refreshed here as well.
                OnPropertyChanged(nameof(IsEmpty));
            }
        }

        public bool MemberListIsOpen
        {
            get { return _memberListIsOpen; }
            set
            {
                _memberListIsOpen = value; 
                OnPropertyChanged(nameof(MemberListIsOpen));
            }
        }

        public bool RightListIsOpen
        {
            get { return _rightListIsOpen; }
            set
            {
                _rightListIsOpen = value;
                OnPropertyChanged(nameof(RightListIsOpen));
            }
        }

        public IRoleViewModel RoleModel
        {
            get { return _input.RoleModel; }
        }

        public IList<RoleMemberDto> Members
        {
            get { return _input.RoleModel.Members; }
        }

        public IList<RightDto> Rights
        {
            get { return _input.RoleModel.Rights; }
        }

        /// <summary>
        /// Both lists are created once and refilled in place (Clear then Add), so bindings keep the
        /// same instance.
        /// </summary>
        public IList<RoleMemberDto> AvailableMembers { get; } = new System.Collections.ObjectModel.ObservableCollection<RoleMemberDto>();
        public IList<RightDto> AvailableRights { get; } = new System.Collections.ObjectModel.ObservableCollection<RightDto>();
        public IManageWorkflowRightsViewModel WorkflowRights
        {
            get { return _input.RoleModel.WorkflowRights; }
        }

        public ICommand NameGotFocusCommand { get; }

        public ICommand NameLostFocusCommand { get; }

        public ICommand NameEnterKeyCommand { get; }

        public ICommand DescriptionCommand { get; }

        public ICommand IsExpandCommand { get; }

        public ICommand DeleteRoleCommand { get; }

        public ICommand RemoveRightCommand { get; }

        public ICommand RemoveMemberCommand { get; }

        public ICommand OpenPopupCommand { get; }

        public ICommand MemberListChangedCommand { get; }

        public ICommand RightsListChangedCommand { get; }

        public ManageRoleItemViewModel(IManageRoleItemViewModelAggregateService ioc, ManageRoleItemViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
            DeleteRoleCommand = _input.DeleteRoleCommand;
            // Only a boolean true parameter does any work, so collapsing the item loads nothing.
            IsExpandCommand = new RelayCommand(async o =>
            {
                if (!(o is bool b) || !b)
                {
                    return;
                }
                OperationStarted();
                try
                {
                    // Here o is known to be true, so the name field gets focus on expand.
                    HasNameFocus = (bool)o;
                    await SetAvailableMembers(null);
                    await SetAvailableRights(null);
                    await WorkflowRights.SelectNodes();
                }
                finally
                {
                    OperationEnded();
                }
                // These notifications run only if the loads above finished, because an exception
                // passes through the finally and leaves the lambda.
                OnPropertyChanged(nameof(WorkflowRights));
                OnPropertyChanged(nameof(IsEmpty));
            }, o => !IsBusy);
            OpenPopupCommand = new RelayCommand(async o =>
            {
                OperationStarted();
                try
                {
                    await SetAvailableMembers(null);
                    await SetAvailableRights(null);
                }
                finally
                {
                    OperationEnded();
                }
            }, o => !IsBusy);
            MemberListChangedCommand = new RelayCommand(async o =>
            {
                // Ignores anything that is not a member, and any user whose UserId is already in
                // Members.
                if (!(o is RoleMemberDto member) ||
                    Members.Any(m => m.UserId == member.UserId))
                {
                    return;
                }
                OperationStarted();
                try
                {
                    await _ioc.AddRoleMemberUow(new AddRoleMemberUowInput(
                        _input.RoleModel.TeamDto, _input.RoleModel.RoleDto, member.UserId, _input.Connection, _input.CancellationToken)).Run();
                    // Passing the member inserts it into Members in display-name order before the
                    // available list is rebuilt.
                    await SetAvailableMembers(member);
                    MemberListIsOpen = false;
                }
                finally
                {
                    OperationEnded();
                }
            }, o => !IsBusy);
            // Unlike the member command, this does not check whether the right is already
            // assigned.
            RightsListChangedCommand = new RelayCommand(async o =>
            {
                if (o is RightDto dto)
                {
                    await AddRight(dto);
                }
            }, o => !IsBusy);
            NameGotFocusCommand = new RelayCommand(o => { HasNameFocus = true; }, o => !IsBusy);
            // Losing focus saves and then clears the focus flag; the Enter key below saves but
            // leaves focus as it is.
            NameLostFocusCommand = new RelayCommand(async o =>
            {
                await SaveName();
                HasNameFocus = false;
            }, o => !IsBusy);
            NameEnterKeyCommand = new RelayCommand(async o => { await SaveName(); }, o => !IsBusy);
            DescriptionCommand = new RelayCommand(async o =>
            {
                OperationStarted();
                try
                {
                    // A null description is stored as empty so that the ordinal comparison below
                    // can run.
                    if (Description == null)
                    {
                        Description = string.Empty;
                    }
                    if (Description.Equals(_input.RoleModel.RoleDto.Description, StringComparison.Ordinal))
                    {
                        return;
                    }
                    await _ioc.SetRoleDescriptionUow(new SetRoleDescriptionUowInput(_input.RoleModel.TeamDto,
                        _input.RoleModel.RoleDto, Description, _input.Connection, _input.CancellationToken)).Run();
                    // Records the saved value so that the next run with the same text returns
                    // early.
                    _input.RoleModel.RoleDto.Description = Description;
                }
                finally
                {
                    OperationEnded();
                }
            }, o => !IsBusy);
            RemoveMemberCommand = new RelayCommand(async o =>
            {
                if (!(o is RoleMemberDto memberDto))
                {
                    return;
                }
                OperationStarted();
                try
                {
                    await _ioc.RemoveRoleMemberUow(new RemoveRoleMemberUowInput(_input.RoleModel.TeamDto,
                        _input.RoleModel.RoleDto, memberDto.UserId, _input.Connection, _input.CancellationToken)).Run();
                    // The local list is changed only after the unit of work returns, so a failed
                    // removal leaves Members as it was.
                    Members.Remove(memberDto);
                    await SetAvailableMembers(null);
                }
                finally
                {
                    OperationEnded();
                }
            }, o => !IsBusy);
            RemoveRightCommand = new RelayCommand(async o =>
            {
                if (o is RightDto dto)
                {
                    await RemoveRight(dto);
                }
            }, o => !IsBusy);
        }

        /// <summary>
        /// Returns the same dto it was given once the right is persisted and inserted into Rights.
        /// </summary>
        public async Task<RightDto> AddRight(RightDto dto)
        {
            if (dto == null)
            {
                throw new ArgumentNullException(nameof(dto));
            }

            OperationStarted();
            try
            {
                await _ioc.AddRoleRightUow(new AddRoleRightUowInput(_input.RoleModel.TeamDto,
                    _input.RoleModel.RoleDto, dto.Uri, _input.Connection, _input.CancellationToken)).Run();
                await SetAvailableRights(dto);
                RightListIsOpen = false;
            }
            finally
            {
                OperationEnded();
                // Makes WPF query CanExecute again, so controls blocked by the !IsBusy checks can
                // become enabled once the operation has ended.
                System.Windows.Input.CommandManager.InvalidateRequerySuggested();
            }
            return dto;
        }

        public async Task RemoveRight(RightDto dto)
        {
            if (dto == null)
            {
                throw new ArgumentNullException(nameof(dto));
            }
            OperationStarted();
            try
            {
                await _ioc.RemoveRoleRightUow(new RemoveRoleRightUowInput(_input.RoleModel.TeamDto,
                    _input.RoleModel.RoleDto, dto.Uri, _input.Connection, _input.CancellationToken)).Run();
                // Removes by the list's equality check, which for a reference type without an
                // override means the same instance.
                Rights.Remove(dto);
                await SetAvailableRights(null);
            }
            finally
            {
                OperationEnded();
            }
        }

        private async Task SaveName()
        {
            OperationStarted();
            try
            {
                // A blank or whitespace name is reverted to the last saved name, which then
                // matches and skips the rename.
                if (string.IsNullOrWhiteSpace(Name))
                {
                    Name = _input.RoleModel.RoleDto.Name;
                }
                if (Name.Equals(_input.RoleModel.RoleDto.Name, StringComparison.Ordinal))
                {
                    return;
                }
                await _ioc.RenameRoleUow(new RenameRoleUowInput(_input.RoleModel.TeamDto, _input.RoleModel.RoleDto,
                    Name, _input.Connection, _input.CancellationToken)).Run();
                // Keeps the saved name in step with the edited name for later comparisons.
                _input.RoleModel.RoleDto.Name = Name;
            }
            finally
            {
                OperationEnded();
            }
        }

        /// <summary>
        /// Runs through the dispatcher because it changes collections that the view is bound to.
        /// </summary>
        private async Task SetAvailableMembers(RoleMemberDto newMember)
        {
            await _dispatcherProvider.InvokeAsync(() =>
            {
                AvailableMembers.Clear();
                if (newMember != null)
                {
                    // Inserts before the first member whose DisplayName sorts after the new one,
                    // which keeps an already sorted list sorted. Example: with Ann and Carl
                    // present, adding Bob finds Carl at index 1 and inserts Bob at 1. If no name
                    // sorts after, the member is appended.
                    RoleMemberDto firstIdentityMember =
                        Members.FirstOrDefault(m => string.Compare(m.DisplayName, newMember.DisplayName) > 0);
                    if (firstIdentityMember == null)
                    {
                        Members.Add(newMember);
                    }
                    else
                    {
                        Members.Insert(Members.IndexOf(firstIdentityMember), newMember);
                    }
                }
                // Every user not already a member by UserId is offered as available.
                foreach (RoleMemberDto member in TeamsSettingsContentViewModel.AllUsers)
                {
                    if (!Members.Any(m => m.UserId == member.UserId))
                    {
                        AvailableMembers.Add(member);
                    }
                }
            }, System.Windows.Threading.DispatcherPriority.Normal, _input.CancellationToken);
            OnPropertyChanged(nameof(Members));
            OnPropertyChanged(nameof(AvailableMembers));
        }

        private async Task SetAvailableRights(RightDto newRight)
        {
            // A workflow right is neither inserted into Rights nor triggers a rebuild; a null
            // newRight passes this check and only rebuilds.
            if (newRight?.Identifier is Identity.ApplicationWorkflowRightIdentifier)
            {
                return;
            }

            await _dispatcherProvider.InvokeAsync(() =>
            {
                AvailableRights.Clear();
                if (newRight != null)
                {
                    // Orders rights by the type name of their Identifier. A right with an
                    // identifier of type B goes before the first one of type C, or at the end if
                    // no type name sorts after B.
                    RightDto firstItem = Rights.FirstOrDefault(r =>
                        string.Compare(r.Identifier.GetType().Name, newRight.Identifier.GetType().Name) > 0);
                    if (firstItem == null)
                    {
                        Rights.Add(newRight);
                    }
                    else
                    {
                        Rights.Insert(Rights.IndexOf(firstItem), newRight);
                    }
                }
                foreach (RightDto right in TeamsSettingsContentViewModel.AllRights)
                {
                    // Availability is decided by identifier type name, so once any right of a
                    // given identifier type is assigned, every right of that type is left out of
                    // the available list.
                    if (!Rights.Any(r => r.Identifier.GetType().Name.Equals(right.Identifier.GetType().Name)))
                    {
                        AvailableRights.Add(right);
                    }
                }
            }, System.Windows.Threading.DispatcherPriority.Normal, _input.CancellationToken);
            OnPropertyChanged(nameof(Rights));
            OnPropertyChanged(nameof(AvailableRights));
        }
    }
}
