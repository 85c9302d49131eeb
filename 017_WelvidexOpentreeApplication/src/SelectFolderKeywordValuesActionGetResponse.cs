/*
 * Returns a folder's keyword groups to choose values from, starting empty.
 */
using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    public class SelectFolderKeywordValuesActionGetResponse
    {
        public IList<ObjectKeywordGroup> KeywordGroups { get; set; } = new List<ObjectKeywordGroup>();
    }
}
