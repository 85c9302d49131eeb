using System;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents search properties
    /// </summary>
    public class SearchProperties
    {
        /// <summary>
        /// Gets or sets the id of the search
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the search folder id value
        /// </summary>
        public int SearchFolderId { get; set; }

        /// <summary>
        /// Gets or sets the alias value for the search, defaults to "New Search" if not set
        /// </summary>
        public string Alias { get; set; } = "New Search";
    }
}
