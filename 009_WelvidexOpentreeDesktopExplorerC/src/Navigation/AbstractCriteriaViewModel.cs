using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
	using ICommand = System.Windows.Input.ICommand;
	/// <summary>
	/// A component that can be used to add search criterias. It has a list of conjunctions where each one of them 
	/// has a list of criterias separated with an OR operator. The conjunctions are separated by an AND operator.
	/// </summary>
	abstract class AbstractCriteriaViewModel : AbstractViewModel, ICriteriaViewModel
	{
		private readonly ICriteriaViewModelAggregateService _ioc;
		private bool _showOr;

		/// <summary>
		/// Type of CriteriaDto instance to be returned by GetCriteriaDto.
		/// </summary>
		public abstract Type TypeDto { get; }

		protected abstract void AddNewConjunction(IConjunctionViewModel conjunction);

		/// <summary>
		/// The result of the GetCriteriaDto function.
		/// </summary>
		public CriteriaDto Criteria { get; protected set; }

		/// <summary>
		/// Monitor Criteria.ValueChanged event. This happens when
		/// CriteriaItem Value property change. Only users aware 
		/// of this event should indicate they are aware of it.
		/// </summary>
		public bool MonitorCriteriaItemChange { get; protected set; }

		public Action<ICriteriaViewModel> RemoveCriteriaItem { get; set; }

		public bool ShowOr
		{
			get
			{
				return _showOr;
			}
			set
			{
				_showOr = value;
				OnPropertyChanged();
			}
		}

		public ICommand AddConjunctionCommand { get; }

		public ObservableCollection<IConjunctionViewModel> Conjunctions { get; } = new ObservableCollection<IConjunctionViewModel>();

		public AbstractCriteriaViewModel(ICriteriaViewModelAggregateService ioc)
		{
			_ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));

			AddConjunctionCommand = new RelayCommand(
				o =>
				{
					if (o is ICriteriaItemViewModel c)
					{
						CreateConjunction(c);
					}
				},
				o => !IsBusy);
		}

		/// <summary>
		/// Adds a new conjunction after the element.
		/// </summary>
		public void CreateConjunction(ICriteriaItemViewModel criteria)
		{
			var conjunction = _ioc.CreateConjunctionViewModel(this);

			// When the caller's item sits in an OR container, that container is used; otherwise a
			// trailing OR container is moved off the last conjunction.
			if (criteria?.CriteriaContainer is IOrCriteriaContainerViewModel selectedOrCriteria)
			{
				ConvertToSelectedOrElement(conjunction, selectedOrCriteria);
			}
			else if (Conjunctions.Any())
			{
				IConjunctionViewModel lastConjunction = Conjunctions.Last();

				if (lastConjunction.CriteriaContainers.Any())
				{
					ICriteriaContainerViewModel lastCriteria = lastConjunction.CriteriaContainers.Last();
					if (lastCriteria is IOrCriteriaContainerViewModel orCriteriaContainer)
					{
						lastConjunction.CriteriaContainers.Remove(lastCriteria);
						ConvertToSelectedOrElement(conjunction, orCriteriaContainer);
					}
				}
			}

			// The subclass adds its containers before the conjunction joins Conjunctions, so
			// observers never see it empty.
			AddNewConjunction(conjunction);

			// A null criteria, as in initial setup, creates the conjunction without the extra
			// element.
			if (criteria != null)
			{
				AddXElement(conjunction);
			}

			Conjunctions.Add(conjunction);
		}

		/// <summary>
		/// Verify if all criteria items has a valid search value.
		/// </summary>
		/// <returns>True if the search can be done.</returns>
		public bool HasValidSearchValues()
		{
			// True if any single item in any conjunction is valid, not all of them.
			return Conjunctions.Any(c => c.CriteriaContainers.Any(x => x.CriteriaItem?.HasValidSearchValue() ?? false));
		}

		/// <summary>
		/// Set the the Criteria to a criteria instance and initializes the UI.
		/// </summary>
		public void SetCriteriaDto(CriteriaDto criteriaDto)
		{
			// Guarantees at least one conjunction, so SetDto has containers to fill even for a
			// null DTO.
			if (!Conjunctions.Any())
			{
				CreateConjunction(null);
			}

			if (criteriaDto != null)
			{
				SetCriteriaDto(criteriaDto.Conjunctions);
			}
		}

		private void SetCriteriaDto(IEnumerable<ConjunctionDto> conjunctionDtos)
		{
			if (conjunctionDtos == null)
			{
				throw new ArgumentNullException(nameof(conjunctionDtos));
			}

			// Snapshotted with ToList because SetDto may change the collections being walked.
			foreach (var c in Conjunctions.SelectMany(i => i.CriteriaContainers.OfType<ICriteriaContainerDtoProvider>()).ToList())
			{
				c.SetDto(conjunctionDtos);
			}
		}

		/// <summary>
		/// Returns the conjunctions collection as a criteria instance.
		/// </summary>
		/// <returns>a CriteriaDto instance.</returns>
		public CriteriaDto GetCriteriaDto()
		{
			// Replaces the conjunction list on the same Criteria instance each call, so callers
			// holding it see the update.
			Criteria.Conjunctions = Conjunctions.Select(i => i.ToDto()).ToList();

			return Criteria;
		}

		public virtual void ValueChanged(ICriteriaItemViewModel criteriaItem)
		{
		}

		/// <summary>
		/// Removes a conjunction.
		/// </summary>
		public virtual void RemoveConjunction(IConjunctionViewModel conjunctionToRemove)
		{
			if (conjunctionToRemove == null)
			{
				throw new ArgumentNullException(nameof(conjunctionToRemove));
			}

			Conjunctions.Remove(conjunctionToRemove);

			// Removing the last conjunction leaves the list empty and returns early.
			IConjunctionViewModel conjunction = Conjunctions.LastOrDefault();

			if (conjunction == null)
			{
				return;
			}

			bool hasXCriteria = Conjunctions.Count > 1 && conjunctionToRemove.CriteriaContainers.Any(x => x is IXCriteriaContainerViewModel);
		}

		protected void AddLogicElements(IConjunctionViewModel conjunction)
		{
			if (conjunction == null)
			{
				throw new ArgumentNullException(nameof(conjunction));
			}
		}

		protected virtual int GetUnselectedOrIndex(IConjunctionViewModel currentConjunction)
		{
			if (currentConjunction == null)
			{
				throw new System.ArgumentNullException(nameof(currentConjunction));
			}
			IEnumerable<IOrCriteriaContainerViewModel> ior = currentConjunction.CriteriaContainers.OfType<IOrCriteriaContainerViewModel>();
			int indexOr = -1;
			return indexOr;
		}

		private void AddXElement(IConjunctionViewModel conjunction)
		{
			if (conjunction == null)
			{
				throw new ArgumentNullException(nameof(conjunction));
			}
		}

		private void RemoveCriteriaElements(IConjunctionViewModel conjunction)
		{
			if (conjunction == null)
			{
				throw new System.ArgumentNullException(nameof(conjunction));
			}
			//logical elements OR must be removed first, then X 
			var ior = conjunction.CriteriaContainers.LastOrDefault(x => x is IOrCriteriaContainerViewModel);
			if (ior != null)
			{
				conjunction.CriteriaContainers.Remove(ior);
			}

			var ixr = conjunction.CriteriaContainers.LastOrDefault(x => x is IXCriteriaContainerViewModel);
			if (ixr != null)
			{
				conjunction.CriteriaContainers.Remove(ixr);
			}
		}

		private void ConvertToSelectedOrElement(IConjunctionViewModel conjunction, IOrCriteriaContainerViewModel orCriteriaContainer)
		{
			if (conjunction == null)
			{
				throw new ArgumentNullException(nameof(conjunction));
			}
			if (orCriteriaContainer == null)
			{
				throw new System.ArgumentNullException(nameof(orCriteriaContainer));
			}
		}
	}
}
