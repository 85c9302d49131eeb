namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    /// <summary>
    /// Show the search criteria panel
    /// </summary>
    public class ShowSearchCriteriaPanelMessage
    {
        /// <summary>
        /// Clear search criteria
        /// </summary>
        public bool ClearSearch { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ShowSearchCriteriaPanelMessage"/> class. 
        /// </summary>
        /// <param name="clearSearch">true to clear the existing search criteria</param>
        public ShowSearchCriteriaPanelMessage(bool clearSearch)
        {
            // Only true makes the criteria page reset and send a clear message; false leaves the
            // current criteria untouched.
            ClearSearch = clearSearch;
        }
    }
}
