/*
 * Returns a folder's keywords as groups, the list starting empty rather than null.
 */
using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    public class GetFolderKeywordsResponse
    {
        public List<ObjectKeywordGroup> KeywordGroups { get; set; } = new List<ObjectKeywordGroup>();
    }
}
