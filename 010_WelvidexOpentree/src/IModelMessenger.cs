using System;

namespace Welvidex.Opentree
{
    /// <summary>
    /// The public-facing side of a model messenger. Recipients registered here receive only public
    /// messages.
    /// </summary>
    public interface IModelMessenger
    {
        /// <summary>
        /// Registers recipient for all public messages of type TMessage.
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
        /// Registers recipient for all public messages of type TMessage.
        /// </summary>
        /// <param name="recipient">The recipient.</param>
        /// <param name="action">The action that will be executed when a message
        /// of type TMessage is sent.</param>
        void Register<TMessage>(
            object recipient,
            Action<TMessage> action);
    }
}
