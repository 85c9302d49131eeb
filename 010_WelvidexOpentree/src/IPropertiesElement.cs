namespace Welvidex.Opentree
{
    /// <summary>
    /// Defines an interface which is inherited by all elements
    /// wrapping a model property service, for example the IFileSystemPropertiesElement.
    /// </summary>
    public interface IPropertiesElement :
        IModelElement
    {
        /// <summary>
        /// Send a notification to the element's parent model.
        /// </summary>
        void SendNotification<TNotification>(TNotification notification, bool isPublic = false);
    }
}
