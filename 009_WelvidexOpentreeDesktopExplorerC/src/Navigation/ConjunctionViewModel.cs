/*
 * Models one conjunction: a set of criteria container rows that it turns into a ConjunctionDto.
 * Removing the conjunction is left to the owning criteria view model. The input type in this file
 * pairs a conjunction with a non-empty view id.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using ICommand = System.Windows.Input.ICommand;
    public class AvailabilityCriteriaContainerViewModelInput
    {
        public IConjunctionViewModel Conjunction { get; }
        public Guid ViewId { get; }

        public AvailabilityCriteriaContainerViewModelInput(IConjunctionViewModel conjunction, Guid viewId)
        {
            if (viewId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(viewId));
            }
            ViewId = viewId;
            Conjunction = conjunction ?? throw new ArgumentNullException(nameof(conjunction));
        }
    }

    [IocType]
    public class ConjunctionViewModel : AbstractViewModel, IConjunctionViewModel
    {
        /// <summary>
        /// Criteria view model for supporting purpose
        /// </summary>
        public ICriteriaViewModel Criteria { get; private set; }

        /// <summary>
        /// Collection of criteria combobox and value combobox / datepicker / textbox
        /// </summary>
        public IList<ICriteriaContainerViewModel> CriteriaContainers { get; } = new ObservableCollection<ICriteriaContainerViewModel>();

        /// <summary>
        /// Command to remove this conjunction from the list
        /// </summary>
        public ICommand RemoveConjunctionCommand { get; }

        public ConjunctionViewModel(ICriteriaViewModel criteria)
        {
            Criteria = criteria ?? throw new ArgumentNullException(nameof(criteria));
            // The lambda captures this, so the owner is asked to remove exactly this conjunction;
            // the command parameter is ignored.
            RemoveConjunctionCommand = new RelayCommand(o => Criteria.RemoveConjunction(this));
        }

        public ConjunctionDto ToDto()
        {

            // A row is kept only if CriteriaItem is set and HasValidSearchValue is true; the null
            // test comes first, so the value check never runs on a row without an item. Rows that
            // are not ICriteriaContainerDtoProvider are then dropped silently. Example: three
            // rows, one with no item and one with an invalid value, give a list of one dto.
            return new ConjunctionDto
            {
                CriteriaContainers = CriteriaContainers
                                        .Where(c => c.CriteriaItem != null && c.HasValidSearchValue())
                                        .OfType<ICriteriaContainerDtoProvider>()
                                        .Select(i => i.ToDto())
                                        .ToList()
            };

        }
    }
}
