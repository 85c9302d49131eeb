namespace Welvidex.Opentree
{
    /// <summary>
    /// A simple implementation of a property element that only sends notifications within the model
    /// and to its parent.
    /// </summary>
    public abstract class PropertiesElement : IPropertiesElement, IInternalPropertiesElement
    {
        /// <summary>
        /// Implemented explicitly to keep the setter off the public surface. It must be assigned
        /// before SendNotification, or that call throws NullReferenceException.
        /// </summary>
        IStandardElementModelMessenger IInternalPropertiesElement.Messenger { get; set; }

        /// <summary>
        /// Send a notification to the element's parent model.
        /// </summary>
        public void SendNotification<TNotification>(TNotification notification, bool isPublic) =>
            ((IInternalPropertiesElement)this).Messenger.SendNotification(notification, isPublic);
    }
}
