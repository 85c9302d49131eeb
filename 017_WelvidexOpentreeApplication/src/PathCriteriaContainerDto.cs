namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents a criteria container for path criteria
    /// </summary>
    public class PathCriteriaContainerDto : CriteriaContainerDto
    {
        /// <summary>
        /// Gets or sets the containers current <see cref="FolderMode"/>
        /// </summary>
        public FolderMode CurrentMode { get; set; }
    }
}
