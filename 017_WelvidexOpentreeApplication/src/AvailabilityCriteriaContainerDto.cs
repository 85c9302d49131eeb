namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents a criteria container for Availability criteria
    /// </summary>
    public class AvailabilityCriteriaContainerDto : CriteriaContainerDto
    {
        /// <summary>
        /// Gets or sets the containers current <see cref="AvailabilityMode"/>
        /// </summary>
        public AvailabilityMode CurrentMode { get; set; }
    }
}
