/*
 * Payloads for keyword values when copying a folder: GET returns keyword groups in a list that
 * starts empty, and POST returns the selected keywords.
 */
using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    public class SelectCopyFolderKeywordValuesActionGetResponse
    {
        public IList<ObjectKeywordGroup> KeywordGroups { get; set; } =
            new List<ObjectKeywordGroup>();
    }

    public class SelectCopyFolderKeywordValuesActionPostRequest
    {
        public List<SelectedKeywordDto> Keywords { get; set; }
    }
}
