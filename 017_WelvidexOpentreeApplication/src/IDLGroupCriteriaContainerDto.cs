namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents a criteria container for IDLGroup criteria
    /// </summary>
    public class IDLGroupCriteriaContainerDto : CriteriaContainerDto
    {
        /// <summary>
        /// Gets or sets the containers current <see cref="IDLGroupMode"/>
        /// </summary>
        public IDLGroupMode CurrentMode { get; set; }
    }
}
