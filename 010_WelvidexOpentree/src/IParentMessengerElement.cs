namespace Welvidex.Opentree
{
    /// <summary>
    /// Defines an interface which can be implemented by elements which require
    /// special registration for notifications from child elements, for example
    /// the FileSystemPropertiesElement describes a parent of the ModelCustomEntityTypeProperties
    /// element.
    /// </summary>
    public interface IParentMessengerElement : IModelElement
    {
        /// <summary>
        /// Registers the element for notifications.
        /// </summary>
        void RegisterForNotifications(IParentElementModelMessenger messenger);
    }
}
