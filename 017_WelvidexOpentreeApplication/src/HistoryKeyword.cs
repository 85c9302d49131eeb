namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// One keyword change. The -1 defaults on the ID fields mean "no ID", since 0 could be a real
    /// ID.
    /// </summary>
    public class HistoryKeyword
    {
        /// <summary>
        /// Gets the keyword id.
        /// </summary>
        public long Id { get; set; }

        /// <summary>
        /// Gets the keyword name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets the keyword value. If UpdateType is Delete, this will be string.Empty.
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// Gets the UpdateKeywordType, Add or Delete.
        /// </summary>
        public UpdateKeywordType UpdateType { get; set; }

        /// <summary>
        /// Gets the document keyword value ID, if one was updated (the value will not have changed meaning that the value ID was previously not available).
        /// The ID isn't available if the keyword was added as part of this event.
        /// </summary>
        public long DocumentKeywordValueId { get; set; } = -1;

        /// <summary>
        /// Gets the defined keyword value ID, if a defined value has been set.
        /// </summary>
        public long DefinedKeywordValueId { get; set; } = -1;

        /// <summary>
        /// Gets the previous keyword value when the UpdateType is update.
        /// </summary>
        public string PreviousValue { get; set; }

        /// <summary>
        /// Gets the previous defined keyword value ID, when the UpdateType is Update, or string.Empty if none.
        /// </summary>
        public long PreviousDefinedKeywordValueId { get; set; } = -1;
    }
}
