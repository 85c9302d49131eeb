/*
 * Payloads for a document's keyword values: GET offers keyword groups in a list that starts empty,
 * and POST returns the selected keywords.
 */
using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    public class SelectDocumentKeywordValuesActionGetResponse
    {
        public IList<ObjectKeywordGroup> KeywordGroups { get; set; } =
                    new List<ObjectKeywordGroup>();
    }

    public class SelectDocumentKeywordValuesActionPostRequest
    {
        public List<SelectedKeywordDto> Keywords { get; set; }
    }
}
