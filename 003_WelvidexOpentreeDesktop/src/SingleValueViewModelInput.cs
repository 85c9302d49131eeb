/*
 * Carries everything SingleValueViewModel needs to build one editor: the keyword, its data type
 * and limits, the stored value, the predefined values and the update delegate. Keyword,
 * DefinedValues and ValueUpdated are required. KeywordValue may be null when nothing is stored.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
    public class SingleValueViewModelInput
    {
        public ObjectKeyword Keyword { get; }
        public KeywordDataType DataType { get; }
        public int MaxLength { get; }
        public bool AllowFreetext { get; }
        public bool Editable { get; }
        public ObjectKeywordValue? KeywordValue { get; }
        public IList<DefinedKeywordValueDto> DefinedValues { get; }
        /// <summary>
        /// SingleValueViewModel calls this with (stored value id, text, defined value id) and
        /// awaits it before updating its own Value.
        /// </summary>
        public Func<(long KeywordValueId, string Value, long ParentKeywordValueId), Task> ValueUpdated { get; }

        public SingleValueViewModelInput(ObjectKeyword keyword, KeywordDataType dataType, int maxLength, bool allowFreetext, bool editable, ObjectKeywordValue? keywordValue, IList<DefinedKeywordValueDto> definedValues, Func<(long KeywordValueId, string Value, long ParentKeywordValueId), Task> valueUpdated)
        {
            Keyword = keyword ?? throw new ArgumentNullException(nameof(keyword));
            DataType = dataType;
            MaxLength = maxLength;
            AllowFreetext = allowFreetext;
            Editable = editable;
            KeywordValue = keywordValue;
            DefinedValues = definedValues ?? throw new ArgumentNullException(nameof(definedValues));
            ValueUpdated = valueUpdated ?? throw new ArgumentNullException(nameof(valueUpdated));
        }
    }
}
