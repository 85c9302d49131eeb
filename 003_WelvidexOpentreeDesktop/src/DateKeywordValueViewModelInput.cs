/*
 * Carries the starting state, options, predefined dates and change callback into a
 * DateKeywordValueViewModel, and none of it changes after construction. AvailableValues and
 * ValueChanged may be null: the view model treats a null list as empty and skips a null callback.
 */
using System;
using System.Collections.Generic;

namespace Welvidex.Opentree.Desktop
{
    public class DateKeywordValueViewModelInput
    {
        public long DefinedValueId { get; }
        public DateTime? Value { get; }
        public bool Editable { get; }
        public bool AllowFreetext { get; }
        public IList<DateKeywordValue> AvailableValues { get; }
        public Action<ValueTuple<long, string>> ValueChanged { get; }

        public DateKeywordValueViewModelInput(long definedValueId, DateTime? value, bool editable, bool allowFreetext, IList<DateKeywordValue>? availableValues = null, Action<ValueTuple<long, string>>? valueChanged = null)
        {
            DefinedValueId = definedValueId;
            Value = value;
            Editable = editable;
            AvailableValues = availableValues;
            AllowFreetext = allowFreetext;
            ValueChanged = valueChanged;
        }
    }
}
