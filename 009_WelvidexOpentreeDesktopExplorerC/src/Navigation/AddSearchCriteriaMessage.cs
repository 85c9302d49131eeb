/*
 * Message pairing an available-criteria view model with an IsNew flag and, when the three-argument
 * constructor is used, a CriteriaDto.
 */
using System;
using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    public class AddSearchCriteriaMessage
    {
        public IAvailableCriteriaViewModel AvailableCriteria { get; }
        /// <summary>
        /// Stays null when the two-argument constructor is used, so handlers have to check it.
        /// </summary>
        public CriteriaDto CriteriaDto { get; }
        public bool IsNew { get; }

        public AddSearchCriteriaMessage(IAvailableCriteriaViewModel availableCriteria, bool isNew)
        {
            this.AvailableCriteria = availableCriteria ?? throw new ArgumentNullException(nameof(availableCriteria));
            this.IsNew = isNew;
        }

        /// <summary>
        /// Chains to the two-argument constructor first, so availableCriteria is checked for null
        /// before criteriaDto.
        /// </summary>
        public AddSearchCriteriaMessage(IAvailableCriteriaViewModel availableCriteria, CriteriaDto criteriaDto, bool isNew)
            : this(availableCriteria, isNew)
        {
            this.CriteriaDto = criteriaDto ?? throw new ArgumentNullException(nameof(criteriaDto));
        }
    }
}
