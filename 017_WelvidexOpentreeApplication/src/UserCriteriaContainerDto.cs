namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents criteria container for user criteria
    /// </summary>
    public class UserCriteriaContainerDto : CriteriaContainerDto
    {
        /// <summary>
        /// Gets or sets the containers current <see cref="UserMode"/>
        /// </summary>
        public UserMode CurrentMode { get; set; }
    }
}
