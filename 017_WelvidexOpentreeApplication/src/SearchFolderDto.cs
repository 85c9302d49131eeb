namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Common folder data object for the technical data interface to the database
    /// </summary>
    public class SearchFolderDto
    {
        /// <summary>
        /// Gets or sets the id value
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the name(alias) value
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the search context id value
        /// </summary>
        public int ContextId { get; set; }

        /// <summary>
        /// Gets or sets the parent id value
        /// </summary>
        public int ParentId { get; set; }
    }
}
