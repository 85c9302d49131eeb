namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents criteria container for source criteria
    /// </summary>
    public class SourceCriteriaContainerDto : CriteriaContainerDto
    {
        /// <summary>
        /// Gets or sets the containers current <see cref="SourceMode"/>
        /// </summary>
        public SourceMode CurrentMode { get; set; }
    }
}
