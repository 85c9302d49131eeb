namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    /// <summary>
    /// Show the search criteria panel folder view
    /// </summary>
    public class ShowSearchFolderMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ShowSearchFolderMessage"/> class. 
        /// </summary>
        public ShowSearchFolderMessage()
        {
        }
    }
}
