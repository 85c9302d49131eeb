/*
 * Binds a keyword to an object with its requirement, visibility and current values; setting
 * Keyword keeps KeywordId in step with it.
 */
using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    public class ObjectKeyword
    {
        private KeywordDto _keyword;

        public long KeywordId { get; set; }

        public KeywordRequirement Required { get; set; }

        public bool Visible { get; set; } = true;
 
        public KeywordDto Keyword
        {
            get
            {
                return this._keyword;
            }
            set
            {
                this._keyword = value;
                // Assigning null clears the keyword but leaves KeywordId at its previous value,
                // and KeywordId can also be set on its own without a KeywordDto.
                if (value != null)
                {
                    this.KeywordId = this._keyword.Id;
                }
            }
        }

        public List<ObjectKeywordValue> Values { get; set; } = new List<ObjectKeywordValue>();
    }
}
