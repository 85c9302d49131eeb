/*
 * Carries the starting state, limits, predefined values and change callback into a
 * TextKeywordValueViewModel. Only Keyword is checked for null.
 */
using System;
using System.Collections.Generic;
using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
    public class TextKeywordValueViewModelInput
    {
        public ObjectKeyword Keyword { get; }
        public long ParentKeywordValueId { get; }
        public long DefinedValueId { get; }
        public string Value { get; }
        public int MaxLength { get; }
        public bool Editable { get; }
        public bool AllowFreetext { get; }
        /// <summary>
        /// The view model enumerates this list while it is being built, so a text editor needs a
        /// list here, even an empty one.
        /// </summary>
        public IList<TextKeywordValue> AvailableValues { get; }
        /// <summary>
        /// Receives (defined value id, text) after each edit, pick or parent change. When it is
        /// null, changes are not reported.
        /// </summary>
        public Action<ValueTuple<long, string>> ValueChanged { get; }

        public TextKeywordValueViewModelInput(ObjectKeyword keyword, long parentKeywordValueId, long definedValueId, string value, int maxLength, bool editable, bool allowFreetext, IList<TextKeywordValue>? availableValues = null, Action<ValueTuple<long, string>>? valueChanged = null)
        {
            Keyword = keyword ?? throw new ArgumentNullException(nameof(keyword));
            ParentKeywordValueId = parentKeywordValueId;
            DefinedValueId = definedValueId;
            Value = value;
            MaxLength = maxLength;
            Editable = editable;
            AvailableValues = availableValues;
            AllowFreetext = allowFreetext;
            ValueChanged = valueChanged;
        }
    }
}
