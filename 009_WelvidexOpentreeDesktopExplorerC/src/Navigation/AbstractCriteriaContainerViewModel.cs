/*
 * Holds one criteria slot inside a conjunction: a criteria item, the comparison mode applied to
 * it, and flags that decide whether the slot is shown and whether it can be removed. The first
 * mode assigned, usually through Initialize, is remembered as the default. Later mode changes
 * reveal the slot, and the remove command hides it and restores that default. The mode list is
 * built from an enum's values, reusing existing mode view models whose enum value matches. When
 * the item holds a valid search value, ValueHasChanged asks the messenger to run a search for this
 * view.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Core;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
	using ICommand = System.Windows.Input.ICommand;
	/// <summary>
	/// Contains the criteria field and the comparision mode field.
	/// Keeps a reference to its IConjunctionViewModel.
	/// </summary>
	abstract class AbstractCriteriaContainerViewModel : AbstractViewModel, ICriteriaContainerViewModel
	{
		#region Fields
		private readonly ICriteriaContainerViewModelAggregateService _ioc;
		/// <summary>
		/// Identifies the owning view and is used as the messenger token, so RunSearchMessage
		/// reaches only that view.
		/// </summary>
		private readonly Guid _viewId;

		private ICriteriaItemViewModel _criteriaItem;
		private ISearchComparisionTypeViewModel _currentMode;
		/// <summary>
		/// True until CurrentMode is first assigned, and that first value becomes _defaultMode
		/// instead of revealing the slot.
		/// </summary>
		private bool _modeNotSetYet = true;
		private bool _visibleByDefault = true;

		private ISearchComparisionTypeViewModel _defaultMode;
		private bool _allowModeChange = true;
		private bool _canRemoveCriteria;
		private IModePickerViewModel _dialog;
		#endregion

		#region Properties
		/// <summary>
		/// Dialog presented to the user.
		/// </summary>
		public IModePickerViewModel Dialog
		{
			get { return _dialog; }
			private set { _dialog = value; OnPropertyChanged(); }
		}

		/// <summary>
		/// Conjunction instance.
		/// </summary>
		public IConjunctionViewModel Conjunction { get; }

		/// <summary>
		/// List of available modes.
		/// </summary>
		public IList<ISearchComparisionTypeViewModel> AvailableModes { get; } = new ObservableCollection<ISearchComparisionTypeViewModel>();

		/// <summary>
		/// Visible by default on UI.
		/// </summary>
		public bool VisibleByDefault
		{
			get
			{
				return _visibleByDefault;
			}
			set
			{
				_visibleByDefault = value;
				OnPropertyChanged();
				// CanRemoveCriteria reads _visibleByDefault, so its bindings must be refreshed
				// here too.
				OnPropertyChanged(nameof(CanRemoveCriteria));
			}
		}

		public bool AllowModeChange
		{
			get { return _allowModeChange; }
			set
			{
				_allowModeChange = value;
				OnPropertyChanged();
			}
		}

		public bool CanRemoveCriteria
		{
			get
			{
				// Removable only while visible, so a hidden slot reports false even if removal was
				// allowed.
				return _visibleByDefault && _canRemoveCriteria;
			}
			set
			{
				_canRemoveCriteria = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// Criteria item abstraction.
		/// </summary>
		public ICriteriaItemViewModel CriteriaItem
		{
			get
			{
				return _criteriaItem;
			}
			set
			{
				_criteriaItem = value;
				OnPropertyChanged();
			}
		}

		public ISearchComparisionTypeViewModel CurrentMode
		{
			get { return _currentMode; }
			set
			{
				_currentMode = value;
				if (!_modeNotSetYet)
				{
					VisibleByDefault = true;
				}
				else
				{
					_defaultMode = value;
				}
				_modeNotSetYet = false;
				OnPropertyChanged();
			}
		}

		/// <summary>
		///  Command used to call the mode dialog.
		/// </summary>
		public ICommand ShowModeDialogCommand { get; }

		public ICommand RemoveCriteriaCommand { get; }
		#endregion

		#region Constructors
		public AbstractCriteriaContainerViewModel(ICriteriaContainerViewModelAggregateService ioc, IConjunctionViewModel conjunction, Guid viewId)
		{
			if (viewId == Guid.Empty)
			{
				throw new ArgumentNullException(nameof(viewId));
			}

			_viewId = viewId;
			_ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
			Conjunction = conjunction ?? throw new ArgumentNullException(nameof(conjunction));

			Dialog = _ioc.CreateModePickerViewModel(new ModePickerViewModelInput(this));

			ShowModeDialogCommand = new RelayCommand(o =>
				{
					Dialog.ShowDialog();
					Dialog.IsOpen = true;
					VisibleByDefault = true;
				},
				o => !IsBusy);

			RemoveCriteriaCommand = new RelayCommand(o =>
				{
					VisibleByDefault = false;
					// Resetting the flag first makes the next assignment count as a first one, so
					// it does not re-show the slot just hidden and it records the same default
					// again.
					_modeNotSetYet = true;
					CurrentMode = _defaultMode;
				},
				o => !IsBusy);
		}
		#endregion

		#region Methods
		protected virtual void Initialize<T>(T currentMode) where T : Enum
		{
			// Clears only when the current mode comes from a different enum type; with no current
			// mode the comparison yields null, so nothing is cleared.
			if (CurrentMode?.ModeEnum?.GetType().Equals(currentMode.GetType()) == false)
			{
				AvailableModes.Clear();
			}
			// Example: with enum values A, B and C, an empty list and currentMode B, three models
			// are created and CurrentMode becomes B's model, which on a first call is also the
			// default.
			foreach (Enum versionMode in EnumHelper.GetValues<T>().ToList())
			{
				var model = AvailableModes.ToList().FirstOrDefault(m => m.ModeEnum.Equals(versionMode));
				if (model == null)
				{
					model = _ioc.CreateModeViewModel();
					model.ModeEnum = versionMode;
					AvailableModes.Add(model);
				}
				if (versionMode.Equals(currentMode))
				{
					CurrentMode = model;
				}
			}
		}

		protected T SetDtoValues<T>(T containerDto) where T : CriteriaContainerDto
		{
			if (containerDto == null)
			{
				throw new ArgumentNullException(nameof(containerDto));
			}

			containerDto.VisibleByDefault = VisibleByDefault;
			// Requires CriteriaItem to implement ICriteriaItemDtoProvider, because the as cast
			// otherwise gives null.
			containerDto.CriteriaItem = (CriteriaItem as ICriteriaItemDtoProvider).ToDto();

			return containerDto;
		}

		public virtual void ValueHasChanged()
		{
			if (HasValidSearchValue())
			{
				_ioc.ApplicationMessenger.Send(new RunSearchMessage(true), _viewId);
			}
		}

		public bool HasValidSearchValue()
		{
			return CriteriaItem?.HasValidSearchValue() ?? false;
		}
		#endregion
	}
}
