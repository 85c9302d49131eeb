namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents criteria container for text criteria
    /// </summary>
    public class TextCriteriaContainerDto : CriteriaContainerDto
    {
        /// <summary>
        /// Gets or sets the containers current <see cref="TextMode"/>
        /// </summary>
        public TextMode CurrentMode { get; set; }
    }
}
