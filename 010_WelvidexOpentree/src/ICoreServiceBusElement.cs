namespace Welvidex.Opentree
{
    /// <summary>
    /// Defines a common place to get settings for the local service bus instances to talk to one another.
    /// </summary>
    public interface ICoreServiceBusElement : ICoreElement
    {
        /// <summary>
        /// Gets or sets the service bus type.
        /// </summary>
        string ServiceBusType { get; set; }

        /// <summary>
        /// Gets or sets the service bus connection string.
        /// </summary>
        string ConnectionString { get; set; }

        /// <summary>
        /// Gets or sets the queue name.
        /// </summary>
        string QueueName { get; set; }
    }
}
