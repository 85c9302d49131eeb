namespace Welvidex.Opentree
{
    /// <summary>
    /// A common place to get settings for the local service bus instances to talk to one another.
    /// </summary>
    public class CoreServiceBusElement : ICoreServiceBusElement
    {
        /// <summary>
        /// Gets or sets the service bus connection string. This value is
        /// returned by the Service Execution Event service.
        /// </summary>
        public string ConnectionString { get; set; }

        /// <summary>
        /// Gets or sets the queue name at which the service bus listens. This value is
        /// returned by the Service Execution Event service.
        /// </summary>
        public string QueueName { get; set; }

        /// <summary>
        /// Gets or sets the service bus type. This value is
        /// returned by the Service Execution Event service.
        /// </summary>
        public string ServiceBusType { get; set; } = "azure";
    }
}
