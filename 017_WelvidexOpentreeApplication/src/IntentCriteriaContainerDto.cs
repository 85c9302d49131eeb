namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents a criteria container for Intent criteria
    /// </summary>
    public class IntentCriteriaContainerDto : CriteriaContainerDto
    {
        /// <summary>
        /// Gets or sets the containers current <see cref="IntentMode"/>
        /// </summary>
        public IntentMode CurrentMode { get; set; }
    }
}
