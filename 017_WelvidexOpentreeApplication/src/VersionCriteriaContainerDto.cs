namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents criteria container for version criteria
    /// </summary>
    public class VersionCriteriaContainerDto : CriteriaContainerDto
    {
        /// <summary>
        /// Gets or sets the containers current <see cref="VersionMode"/>
        /// </summary>
        public VersionMode CurrentMode { get; set; }
    }
}
