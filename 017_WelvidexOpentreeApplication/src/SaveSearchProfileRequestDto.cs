namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents a request to save a search profile
    /// </summary>
    public class SaveSearchProfileRequestDto
    {
        /// <summary>
        /// Gets or sets the search context id
        /// </summary>
        public int ContextId { get; set; }

        /// <summary>
        /// Gets or sets the request specified <see cref="SavedSearchProfileDto"/>
        /// </summary>
        public SavedSearchProfileDto SearchProfile { get; set; }
    }
}
