namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents a criteria dto that matches a keyword
    /// </summary>
    public class KeywordCriteriaDto : CriteriaDto
    {
        /// <summary>
        /// Gets or sets the keyword associated with the criteria
        /// </summary>
        public SearchKeyword Keyword { get; set; }
    }
}
