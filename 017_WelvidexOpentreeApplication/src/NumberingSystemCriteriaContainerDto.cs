namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents a criteria container for numbering system criteria
    /// </summary>
    public class NumberingSystemCriteriaContainerDto : CriteriaContainerDto
    {
        /// <summary>
        /// Gets or sets the containers current <see cref="NumberingSystemMode"/>
        /// </summary>
        public NumberingSystemMode CurrentMode { get; set; }
    }
}
