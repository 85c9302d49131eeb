namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Response payload for the GetServiceStatus action
    /// </summary>
    public class GetServiceStatusResponse
    {
        /// <summary>
        /// Gets or sets the value of the service status
        /// </summary>
        public ServiceStatus ServiceStatus { get; set; }
    }
}
