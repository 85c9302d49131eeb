namespace Welvidex.Opentree
{
    /// <summary>
    /// Defines an interface which gives an element the ability to send
    /// and broadcast notifications to its parent model.
    /// </summary>
    public interface IParentElementModelMessenger
    {
        /// <summary>
        /// Registers to a parent messenger.
        /// </summary>
        void Register<TMessage>(IParentElementModelMessenger to);

        /// <summary>
        /// Forwards a notification to the parent model.
        /// </summary>
        void ForwardNotification<TMessage>(TMessage notification);

        /// <summary>
        /// Broadcasts a notification to the parent model and any top-level
        /// elements (typically user interface ViewModels).
        /// </summary>
        void BroadcastNotification<TMessage>(TMessage notification);
    }
}
