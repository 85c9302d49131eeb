/*
 * Message naming the available criteria to remove. A null view model is rejected, and the value
 * cannot change after construction.
 */
using System;

using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    public class RemoveSearchCriteriaMessage
    {
        public IAvailableCriteriaViewModel AvailableCriteria { get; }

        public RemoveSearchCriteriaMessage(IAvailableCriteriaViewModel availableCriteria)
        {
            this.AvailableCriteria = availableCriteria ?? throw new ArgumentNullException(nameof(availableCriteria));
        }
    }
}
