namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents a request to rename a saved search profile
    /// </summary>
    public class RenameSavedSearchRequest
    {
        /// <summary>
        /// Gets or sets the new desired name for the saved search
        /// </summary>
        public string NewName { get; set; }
    }
}
