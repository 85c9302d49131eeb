/*
 * Holds one date keyword value. A value with DefinedValueId -1 is free-entered and is valid only
 * when a date is set.
 */
using System;

namespace Welvidex.Opentree.Desktop
{
    public class DateKeywordValue : IKeywordValue
    {
        public long Id { get; set; }
        public long DefinedValueId { get; set; }
        public DateTime? Value { get; set; }

        #region Value Validation

        public bool Validate()
        {
            if (DefinedValueId == -1L)
                return Value.HasValue;

            return true;
        }

        #endregion
    }
}
