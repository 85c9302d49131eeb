namespace Welvidex.Opentree
{
    /// <summary>
    /// Defines an interface which can be implemented by elements which require
    /// special registration for notifications message the local model, for example
    /// SessionElement describes a parent of the ModelEntityElementWithPropertiesElement
    /// element.
    /// </summary>
    public interface IStandardMessengerElement : IModelElement
    {
        /// <summary>
        /// Registers the element for notifications.
        /// </summary>
        void RegisterForNotifications(IStandardElementModelMessenger messenger);
    }
}
