/*
 * Describes one change to a folder's keyword values, prepared through the Add, Delete or Update
 * helpers; each sets UpdateType and only the fields its operation uses, so calling a second helper
 * on the same object leaves earlier fields in place.
 */
namespace Welvidex.Opentree.Application
{
    public class UpdateFolderKeywordsActionPatchRequest
    {
		/// <summary>
		/// -1 means no defined value was chosen.
		/// </summary>
		public long DefinedKeywordValueId { get; set; } = -1;

		public long KeywordId { get; set; }

		public long KeywordValueId { get; set; }

		/// <summary>
		/// Empty rather than null when only a defined value is given.
		/// </summary>
		public string Value { get; set; } = string.Empty;

		public UpdateKeywordType UpdateType { get; set; }
        /// <summary>
        /// Adds by defined value; Value keeps its default.
        /// </summary>
        public void Add(long keywordId, long definedKeywordValueId)
        {
            UpdateType = UpdateKeywordType.Add;
            KeywordId = keywordId;
            DefinedKeywordValueId = definedKeywordValueId;
        }

        /// <summary>
        /// Adds free text; DefinedKeywordValueId stays -1 unless already changed.
        /// </summary>
        public void Add(long keywordId, string value)
        {
            UpdateType = UpdateKeywordType.Add;
            KeywordId = keywordId;
            Value = value;
        }

        /// <summary>
        /// Deleting needs only the existing value's id.
        /// </summary>
        public void Delete(long keywordValueId)
        {
            UpdateType = UpdateKeywordType.Delete;
            KeywordValueId = keywordValueId;
        }

        /// <summary>
        /// Points an existing value at a different defined value.
        /// </summary>
        public void Update(long keywordValueId, long definedKeywordValueId)
        {
            UpdateType = UpdateKeywordType.Update;
            KeywordValueId = keywordValueId;
            DefinedKeywordValueId = definedKeywordValueId;
        }

        /// <summary>
        /// Replaces an existing value's free text.
        /// </summary>
        public void Update(long keywordValueId, string value)
        {
            UpdateType = UpdateKeywordType.Update;
            KeywordValueId = keywordValueId;
            Value = value;
        }
    }
}
