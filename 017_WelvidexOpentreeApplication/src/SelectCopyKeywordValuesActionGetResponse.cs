/*
 * Returns the copy source document and its keyword groups, the list starting empty.
 */
using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    public class SelectCopyKeywordValuesActionGetResponse
    {
        public PasteSourceDocumentDto SourceDocument { get; set; }

        public IList<ObjectKeywordGroup> KeywordGroups { get; set; } = new List<ObjectKeywordGroup>();
    }
}
