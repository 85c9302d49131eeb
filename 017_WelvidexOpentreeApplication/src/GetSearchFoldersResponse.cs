using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Response payload for the GetSearchFolders operation
    /// </summary>
    public class GetSearchFoldersResponse
    {
        /// <summary>
        /// Gets or sets the search folders
        /// </summary>
        public List<SearchFolderDto> SearchFolders { get; set; } = new List<SearchFolderDto>();

        /// <summary>
        /// Gets or sets the system searches
        /// </summary>
        public List<SearchProperties> SystemSearches { get; set; } = new List<SearchProperties>();

        /// <summary>
        /// Gets or sets the user created searches
        /// </summary>
        public List<SearchProperties> UserSearches { get; set; } = new List<SearchProperties>();
    }
}
