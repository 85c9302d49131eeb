using System;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    /// <summary>
    /// Request to update/create a new search property
    /// </summary>
    public class RenameSavedSearchMessage
    {
        /// <summary>
        /// new trigger state
        /// </summary>
        public bool IsReadOnly { get; }

        /// <summary>
        /// Original saved search
        /// </summary>
        public ISearchPropertiesViewModel SavedSearch { get; }

        /// <summary>
        /// Update the state of the selection
        /// </summary>
        /// <param name="isReadOnly">new readonly state</param>
        public RenameSavedSearchMessage(bool isReadOnly)
        {
            // This overload leaves SavedSearch null, so receivers must handle a state change
            // without a saved search.
            IsReadOnly = isReadOnly;
        }

        /// <summary>
        /// Update the state of the selection
        /// </summary>
        /// <param name="isReadOnly">new readonly state</param>
        /// <param name="savedSearch">Saved search</param>
        public RenameSavedSearchMessage(bool isReadOnly, ISearchPropertiesViewModel savedSearch)
            : this(isReadOnly)
        {
            // When a saved search is supplied it must not be null; only the single-argument
            // constructor leaves it unset.
            this.SavedSearch = savedSearch ?? throw new System.ArgumentNullException(nameof(savedSearch));
        }
    }
}
