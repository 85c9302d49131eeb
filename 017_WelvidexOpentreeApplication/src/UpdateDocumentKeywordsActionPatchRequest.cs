using Welvidex.Opentree.WebApi;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// One keyword edit. Each helper sets UpdateType and only the fields its operation uses; any
    /// other field keeps its earlier value or its default, so reusing an instance can carry stale
    /// IDs along.
    /// </summary>
    public class UpdateDocumentKeywordsActionPatchRequest
    {
        /// <summary>
        /// Adds a UpdateDocumentKeywordsActionPatchRequest to add a defined keyword value.
        /// </summary>
        public void Add(long keywordId, long definedKeywordValueId)
        {
            // A defined-value add sets DefinedKeywordValueId and leaves Value at its current
            // content, which is empty by default.
            UpdateType = UpdateKeywordType.Add;
            KeywordId = keywordId;
            DefinedKeywordValueId = definedKeywordValueId;
        }

        /// <summary>
        /// Adds a UpdateDocumentKeywordsActionPatchRequest to add a user-defined keyword value.
        /// </summary>
        public void Add(long keywordId, string value)
        {
            // A literal add leaves DefinedKeywordValueId untouched, so it stays -1 on a fresh
            // instance.
            UpdateType = UpdateKeywordType.Add;
            KeywordId = keywordId;
            Value = value;
        }

        /// <summary>
        /// Adds a UpdateDocumentKeywordsActionPatchRequest to delete a keyword value.
        /// </summary>
        public void Delete(long keywordValueId)
        {
            // A delete needs only the value ID. KeywordId and the value fields are not changed.
            UpdateType = UpdateKeywordType.Delete;
            KeywordValueId = keywordValueId;
        }

        /// <summary>
        /// Adds a UpdateDocumentKeywordsActionPatchRequest to update a keyword value.
        /// </summary>
        /// <param name="keywordValueId">The ID of the value to to update.</param>
        /// <param name="definedKeywordValueId">The defined value ID to assign.</param>
        public void Update(long keywordValueId, long definedKeywordValueId)
        {
            // An update works on an existing value by its ID, not by KeywordId.
            UpdateType = UpdateKeywordType.Update;
            KeywordValueId = keywordValueId;
            DefinedKeywordValueId = definedKeywordValueId;
        }

        /// <summary>
        /// Adds a UpdateDocumentKeywordsActionPatchRequest to update a keyword value.
        /// </summary>
        /// <param name="keywordValueId">The ID of the value to to update.</param>
        /// <param name="value">The new value.</param>
        public void Update(long keywordValueId, string value)
        {
            // A literal update leaves DefinedKeywordValueId at its earlier value, which is -1 on a
            // fresh instance.
            UpdateType = UpdateKeywordType.Update;
            KeywordValueId = keywordValueId;
            Value = value;
        }

        /// <summary>
        /// Gets or sets the keyword ID.
        /// </summary>
        public long KeywordId { get; set; }

        /// <summary>
        /// Gets or sets the update type.
        /// </summary>
        public UpdateKeywordType UpdateType { get; set; }

        /// <summary>
        /// Gets or sets the keyword value Id, if a value is being set from a defined value.
        /// </summary>
        public long KeywordValueId { get; set; }

        /// <summary>
        /// Gets or sets the defined keyword value Id, if a value is being set from a defined value.
        /// </summary>
        public long DefinedKeywordValueId { get; set; } = -1;

        /// <summary>
        /// Gets or sets the keyword value, if the keyword value is a literal value or a StringTableKeywordSubstitutions value.
        /// </summary>
        public string Value { get; set; } = string.Empty;
    }
}
