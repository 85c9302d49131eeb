/*
 * Describes a keyword definition: identity, context, data type, length, sequence, group and
 * parent, flags for multiple values, free text, external editing and search, and its predefined
 * values.
 */
using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    public class KeywordDto
    {
        public long Id { get; set; }

        public string Alias { get; set; }

        public long ContextId { get; set; }

        public KeywordDataType DataType { get; set; }

        public int Length { get; set; }

        public bool MultiValue { get; set; }

        public int Sequence { get; set; }

        /// <summary>
        /// Starts empty, so a keyword without predefined values holds an empty list.
        /// </summary>
        public List<DefinedKeywordValueDto> DefinedValues { get; set; } = new List<DefinedKeywordValueDto>();

        public long KeywordGroupId { get; set; }

        public long ParentId { get; set; }

        public bool AllowFreeText { get; set; }

        public bool EditExternally { get; set; }

        public bool Searchable { get; set; }

    }
}
