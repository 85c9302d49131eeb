/*
 * Edits one role of a team: it shows the role's name and description as bindable properties, fills
 * member and right lists from the role, and saves renames, description edits and deletion through
 * units of work built by the injected service. Every command brackets its work with
 * OperationStarted and OperationEnded and can run only while IsBusy is false. After a rename or
 * description save completes, the new value is written back into the role held by the input, so
 * later edits are compared against the saved value. The workflow rights child is built last in the
 * constructor and receives this view model.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Windows.Threading;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Identity;

namespace Welvidex.Opentree.Desktop
{
	using ICommand = System.Windows.Input.ICommand;

	/// <summary>
	/// Carries the values one role view is built from, checked once at construction; the same
	/// cancellation token is passed on to every unit of work, the child view model and the
	/// dispatcher call.
	/// </summary>
	public class RoleViewModelInput
	{
		public Guid                    ViewId                { get; }
		public TeamDto                 Team                  { get; }
		public RoleDto                 Role                  { get; }
		public IClusterModel           Connection            { get; }
		public CancellationToken       CancellationToken     { get; }

		public RoleViewModelInput(Guid        viewId,
		                          TeamDto     team,
		                          RoleDto     role,
		                          IClusterModel connection,
		                          CancellationToken cancellationToken)
		{
			// An empty id counts as missing and is reported as ArgumentNullException, like a null
			// reference.
			if (viewId == Guid.Empty)
			{
				throw new ArgumentNullException(nameof(viewId));
			}

			ViewId = viewId;
			Team   = team ?? throw new ArgumentNullException(nameof(team));
			Role   = role ?? throw new ArgumentNullException(nameof(role));
			Connection = connection ?? throw new ArgumentNullException(nameof(connection));
			CancellationToken = cancellationToken;
		}
	}

	[IocType]
	public class RoleViewModel : AbstractViewModel, IRoleViewModel
	{
		/// <summary>
		/// Builds the delete, rename and description units of work and the workflow rights child
		/// view model.
		/// </summary>
		private readonly IRoleItemAggregateService _ioc;
		private readonly RoleViewModelInput        _input;

		private string _description;
		private bool   _isExpanded;
		private string _name;

		public string Description
		{
			get => _description;
			set
			{
				_description = value;
				OnPropertyChanged(nameof(Description));
			}
		}

		public bool IsExpanded
		{
			get => _isExpanded;
			set
			{
				_isExpanded = value;
				OnPropertyChanged(nameof(IsExpanded));
			}
		}

		public string Name
		{
			get => _name;
			set
			{
				_name = value;
				OnPropertyChanged(nameof(Name));
			}
		}

		/// <summary>
		/// Both lists are created once and refilled in place by Initialise, so bound controls keep
		/// the same collection instance.
		/// </summary>
		public IList<RoleMemberDto> Members { get; } = new ObservableCollection<RoleMemberDto>();

		public IList<RightDto> Rights { get; } = new ObservableCollection<RightDto>();

		public RoleDto RoleDto => _input.Role;

		public TeamDto TeamDto => _input.Team;

		public IManageWorkflowRightsViewModel WorkflowRights { get; }

		public ICommand DeleteRoleCommand         { get; }
		public ICommand DescriptionChangedCommand { get; }
		public ICommand ExpandCommand             { get; }
		public ICommand NameChangedCommand        { get; }

		/// <summary>
		/// Name and Description are set through their setters, so change notifications fire before
		/// any command exists.
		/// </summary>
		internal RoleViewModel(IRoleItemAggregateService ioc, RoleViewModelInput input)
		{
			_ioc   = ioc   ?? throw new ArgumentNullException(nameof(ioc));
			_input = input ?? throw new ArgumentNullException(nameof(input));

			Name        = _input.Role.Name;
			Description = _input.Role.Description;

			DeleteRoleCommand = new RelayCommand(async o =>
			{
				OperationStarted();

				try
				{
					// The role is removed only through the unit of work; neither list is changed
					// here, and OperationEnded runs even if Run throws.
					await _ioc.DeleteRoleUow(new DeleteRoleUowInput(_input.Team,
					                                                _input.Role,
					                                                _input.Connection,
					                                                _input.CancellationToken)).Run();
				}
				finally
				{
					OperationEnded();
				}
			}, o => !IsBusy);

			DescriptionChangedCommand = new RelayCommand(async o =>
			{
				OperationStarted();

				try
				{
					// Ordinal comparison, so a change that only alters letter case still counts as
					// an edit. Null values compare without throwing.
					if (string.Equals(Description, _input.Role.Description, StringComparison.Ordinal))
					{
						return;
					}

					// The role's stored description is updated only after Run completes, so a
					// failed save leaves the old value to compare against next time.
					await _ioc.SetRoleDescriptionUow(new SetRoleDescriptionUowInput(_input.Team,
					                                                                _input.Role,
					                                                                Description,
					                                                                _input.Connection,
					                                                                _input.CancellationToken)).Run();

					_input.Role.Description = Description;
				}
				finally
				{
					OperationEnded();
				}
			}, o => !IsBusy);

			// The lambda reads WorkflowRights when it runs, by which point the constructor has
			// assigned it.
			ExpandCommand = new RelayCommand(async o =>
			{
				OperationStarted();

				try
				{
					await WorkflowRights.SelectNodes();
				}
				finally
				{
					OperationEnded();
				}

				// Raised after OperationEnded and only when SelectNodes finished without throwing.
				OnPropertyChanged(nameof(WorkflowRights));
			}, o => !IsBusy);

			NameChangedCommand = new RelayCommand(async o =>
			{
				OperationStarted();

				try
				{
					// A blank or whitespace name is reverted to the stored one, which then matches
					// below and ends the command without a rename; the setter also tells the view
					// to show the restored name.
					if (string.IsNullOrWhiteSpace(Name))
					{
						Name = _input.Role.Name;
					}

					if (Name.Equals(_input.Role.Name, StringComparison.Ordinal))
					{
						return;
					}

					await _ioc.RenameRoleUow(new RenameRoleUowInput(_input.Team,
					                                                _input.Role,
					                                                Name,
					                                                _input.Connection,
					                                                _input.CancellationToken)).Run();

					_input.Role.Name = Name;
				}
				finally
				{
					OperationEnded();
				}
			}, o => !IsBusy);

			// Created after the commands and given this instance, so the child can reach the fully
			// built role view model.
			WorkflowRights = _ioc.CreateManageWorkflowRightsViewModel(new ManageWorkflowRightsViewModelInput(_input.ViewId,
			                                                                                                 this,
			                                                                                                 _input.Connection,
			                                                                                                 _input.CancellationToken));

		}

		/// <summary>
		/// Runs on the dispatcher and clears both lists first, so calling it again rebuilds them
		/// instead of adding duplicates.
		/// </summary>
		public async Task Initialise()
		{
			await _dispatcherProvider.InvokeAsync(() =>
			{
				Members.Clear();
				Rights.Clear();

				// Members appear sorted by display name.
				foreach(RoleMemberDto roleMemberDto in _input.Role.Members.OrderBy(m => m.DisplayName))
				{
					Members.Add(roleMemberDto);
				}

				// Workflow rights, those whose identifier is an
				// ApplicationWorkflowRightIdentifier, are left out of this list; the rest are
				// ordered by the runtime type name of their identifier.
				foreach(RightDto roleRightDto in _input.Role.Rights.Where(r => !(r.Identifier is ApplicationWorkflowRightIdentifier)).OrderBy(r => r.Identifier.GetType().Name))
				{
					Rights.Add(roleRightDto);
				}
			}, DispatcherPriority.Normal, _input.CancellationToken);
		}
	}
}
