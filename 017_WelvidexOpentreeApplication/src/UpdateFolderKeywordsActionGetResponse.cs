/*
 * Returns a folder's keyword groups for editing; no default list.
 */
using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    public class UpdateFolderKeywordsActionGetResponse
    {
        public IList<ObjectKeywordGroup> KeywordGroups { get; set; }
    }
}
