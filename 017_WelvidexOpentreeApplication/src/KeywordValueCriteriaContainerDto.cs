namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents a criteria container for KeywordValue criteria
    /// </summary>
    public class KeywordValueCriteriaContainerDto : CriteriaContainerDto
    {
        /// <summary>
        /// Gets or sets the containers current <see cref="KeywordMode"/>
        /// </summary>
        public KeywordMode CurrentMode { get; set; }
    }
}
