namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    /// <summary>
    /// Carries a changed saved search to other panels; the value is not checked and may be null.
    /// </summary>
    public class SavedSearchPropertyChangedMessage
    {
        /// <summary>
        /// Saved search propertie infos
        /// </summary>
        public ISearchPropertiesViewModel SavedSearch { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="SavedSearchPropertyChangedMessage"/> class.
        /// </summary>
        /// <param name="savedSearch">Saved search</param>
        public SavedSearchPropertyChangedMessage(ISearchPropertiesViewModel savedSearch)
        {
            SavedSearch = savedSearch;
        }
    }
}
