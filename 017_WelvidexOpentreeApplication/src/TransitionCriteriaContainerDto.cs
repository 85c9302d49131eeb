namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents criteria container for transition criteria
    /// </summary>
    public class TransitionCriteriaContainerDto : CriteriaContainerDto
    {
        /// <summary>
        /// Gets or sets the containers current <see cref="TransitionMode"/>
        /// </summary>
        public TransitionMode CurrentMode { get; set; }
    }
}
