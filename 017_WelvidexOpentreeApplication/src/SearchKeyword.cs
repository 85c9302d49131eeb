namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents a keyword that can be searched on
    /// </summary>
    public class SearchKeyword
    {
        /// <summary>
        /// Gets or sets the keyword id
        /// </summary>
        public long KeywordId { get; set; }

        /// <summary>
        /// Gets or sets the keyword name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the keyword data type
        /// </summary>
        public KeywordDataType DataType { get; set; }

        /// <summary>
        /// Gets or sets the keyword type
        /// </summary>
        public SearchKeywordType KeywordType { get; set; }
    }
}
