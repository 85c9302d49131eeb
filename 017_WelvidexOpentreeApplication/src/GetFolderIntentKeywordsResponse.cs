/*
 * Returns keyword groups for a folder intent; the list has no default.
 */
using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    public class GetFolderIntentKeywordsResponse
    {
        public List<ObjectKeywordGroup> KeywordGroups { get; set; }
    }
}
