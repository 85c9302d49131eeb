using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Starts as an empty list of keyword groups to edit.
    /// </summary>
    public class UpdateDocumentKeywordsActionGetResponse
    {
        /// <summary>
        /// Gets the list of keyword groups.
        /// </summary>
        public IList<ObjectKeywordGroup> KeywordGroups { get; set; } = new List<ObjectKeywordGroup>();
    }
}
