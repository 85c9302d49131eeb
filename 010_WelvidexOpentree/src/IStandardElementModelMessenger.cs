using System;

namespace Welvidex.Opentree
{
    /// <summary>
    /// Defines an object which can send notifications.
    /// </summary>
    public interface IStandardElementModelMessenger
    {
        /// <summary>
        /// Registers recipient for all messages of type TMessage in the same model.
        /// </summary>
        /// <param name="recipient">The recipient.</param>
        /// <param name="receiveDerivedMessagesToo">If true, message types inherited from TMessage
        /// will also be transmitted to recipient.</param>
        /// <param name="action">The action that will be executed when a message
        /// of type TMessage is sent.</param>
        void Register<TMessage>(
            object recipient,
            bool receiveDerivedMessagesToo,
            Action<TMessage> action);

        /// <summary>
        /// Registers recipient for all messages of type TMessage in the same model.
        /// </summary>
        /// <param name="recipient">The recipient.</param>
        /// <param name="action">The action that will be executed when a message
        /// of type TMessage is sent.</param>
        void Register<TMessage>(
            object recipient,
            Action<TMessage> action);

        /// <summary>
        /// Sends a message to registered recipients. The message will
        /// reach all recipients that registered for this message type
        /// using one of the Register methods.
        /// </summary>
        void SendNotification<T>(T notification, bool isPublic = false);
    }
}
