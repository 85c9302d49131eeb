/*
 * A chosen keyword with its values; each value's DefinedKeywordValueId defaults to -1, the id
 * ObjectKeywordValue treats as free entry.
 */
using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    public class SelectedKeywordDto
    {
        public long KeywordId { get; set; }

        public List<SelectedKeywordValueDto> Values { get; set; }
    }

    public class SelectedKeywordValueDto
    {
        public string Value { get; set; }

        public long DefinedKeywordValueId { get; set; } = -1;
    }
}
