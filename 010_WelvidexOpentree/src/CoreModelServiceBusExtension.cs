namespace Welvidex.Opentree
{
    /// <summary>
    /// This defines an extension to add an electronic interface to a standard model.
    /// </summary>
    public static class CoreModelServiceBusExtension
    {
        /// <summary>
        /// Gets the service bus element.
        /// </summary>
        /// <param name="coreModel">The standard model.</param>
        public static ICoreServiceBusElement ServiceBus(
            this ICoreModel coreModel)
        {
            // Created lazily. ServiceBusType starts as "azure"; the connection string and queue
            // name start null.
            if (!coreModel.ContainsElement<ICoreServiceBusElement>())
            {
                var serviceBus = new CoreServiceBusElement();

                coreModel.AddElement(serviceBus);
            }

            return coreModel.GetElement<ICoreServiceBusElement>();
        }
    }
}
