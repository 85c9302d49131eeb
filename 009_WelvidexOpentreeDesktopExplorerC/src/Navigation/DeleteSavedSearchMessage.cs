/*
 * Message naming a saved search to delete. The search properties view model is required and cannot
 * be replaced after construction.
 */
using System;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    public class DeleteSavedSearchMessage
    {
        public ISearchPropertiesViewModel SavedSearch { get; }

        public DeleteSavedSearchMessage(ISearchPropertiesViewModel savedSearch)
        {
            SavedSearch = savedSearch ?? throw new ArgumentNullException(nameof(savedSearch));
        }
    }
}
