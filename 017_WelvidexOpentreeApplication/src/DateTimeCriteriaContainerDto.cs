namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents a criteria container for DateTime criteria content
    /// </summary>
    public class DateTimeCriteriaContainerDto : CriteriaContainerDto
    {
        /// <summary>
        /// Gets or sets the current mode for the date time container
        /// </summary>
        public DateTimeMode CurrentMode { get; set; }
    }
}
