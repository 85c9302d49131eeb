/*
 * Holds one keyword value for display, built empty for deserialization or from an IKeywordValue,
 * which decides free entry versus defined and formats stored dates.
 */
using System;
using Newtonsoft.Json;

namespace Welvidex.Opentree.Application
{
    public class ObjectKeywordValue
    {
        public ObjectKeywordValue()
        {
        }

        public ObjectKeywordValue(ObjectKeyword keyword, IKeywordValue keywordValue)
        {
            if (keywordValue == null)
            {
                throw new ArgumentNullException(nameof(keywordValue));
            }

            Keyword = keyword ?? throw new ArgumentNullException(nameof(keyword));

            Id = keywordValue.Id;
            DefinedValueId = keywordValue.DefinedValueId;
            // Only -1 means free entry; any other id, including 0, counts as defined.
            ValueType = keywordValue.DefinedValueId == -1 ? KeywordValueType.FreeEntry : KeywordValueType.Defined;

            // Free-entry dates are stored as UTC tick counts and shown as a long date string;
            // keyword.Keyword must be non-null here, and a non-numeric value makes long.Parse
            // throw.
            Value = keywordValue.DefinedValueId == -1 && keyword.Keyword.DataType == KeywordDataType.Date
                                ? new DateTime(long.Parse(keywordValue.Value), DateTimeKind.Utc).ToLongDateString()
                                : keywordValue.Value;
        }

        public long Id { get; set; }
        /// <summary>
        /// Skipped in JSON because ObjectKeyword.Values points back here, which would otherwise
        /// loop.
        /// </summary>
        [JsonIgnore]
        public ObjectKeyword Keyword { get; set; }

        public KeywordValueType ValueType { get; set; }

        public long DefinedValueId { get; set; }

        public string Value { get; set; }
    }
}
