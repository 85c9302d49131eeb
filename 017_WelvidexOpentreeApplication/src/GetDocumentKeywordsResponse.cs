/*
 * Returns a document's keywords as groups; the list starts empty, never null.
 */
using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    public class GetDocumentKeywordsResponse
    {
        public IList<ObjectKeywordGroup> KeywordGroups { get; set; } = new List<ObjectKeywordGroup>();
    }
}
