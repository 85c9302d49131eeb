namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents a keyword criteria group
    /// </summary>
    public class KeywordCriteriaGroupDto
    {
        /// <summary>
        /// Gets or sets the name of the keyword criteria group
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets a list of <see cref="KeywordCriteriaDto"/> objects
        /// </summary>
        public System.Collections.Generic.List<KeywordCriteriaDto> Keywords { get; set; } = new System.Collections.Generic.List<KeywordCriteriaDto>();
    }
}
