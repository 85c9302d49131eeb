namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents a criteria container for FileType criteria
    /// </summary>
    public class FileTypeCriteriaContainerDto : CriteriaContainerDto
    {
        /// <summary>
        /// Gets or sets the containers current <see cref="FileTypeMode"/>
        /// </summary>
        public FileTypeMode CurrentMode { get; set; }
    }
}
