namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents criteria container for stage criteria
    /// </summary>
    public class StageCriteriaContainerDto : CriteriaContainerDto
    {
        /// <summary>
        /// Gets or sets the containers current <see cref="StageMode"/>
        /// </summary>
        public StageMode CurrentMode { get; set; }
    }
}
