/*
 * Routes notifications between a model's elements, its parent model and public listeners through
 * one MvvmLight messenger. NotificationScope values serve as tokens, so a send reaches only
 * handlers registered under the same scope. IModelMessenger callers register under Public and
 * IStandardElementModelMessenger callers under Model. A parent link registers this messenger
 * itself under Parent and Public, so those sends are relayed upward. Every send runs on the thread
 * pool and returns before the handlers finish.
 */
using System;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using System.Threading.Tasks;

namespace Welvidex.Opentree
{
    public enum NotificationScope
    {
        Public,
        Parent,
        Model,
    }

    /// <summary>
    /// Allows messages to be passed between elements within the same model.
    /// </summary>
    public sealed class ModelMessenger : IInternalModelMessenger, IModelMessenger, IParentElementModelMessenger, IStandardElementModelMessenger
    {
        IMessenger _messenger;

        public ModelMessenger()
        {
            _messenger = new Messenger();
        }

        void IModelMessenger.Register<TMessage>(
            object recipient,
            bool receiveDerivedMessagesToo,
            Action<TMessage> action)
        {
            _messenger.Register(
                recipient,
                NotificationScope.Public,
                receiveDerivedMessagesToo,
                action);
        }

        void IModelMessenger.Register<TMessage>(
            object recipient,
            Action<TMessage> action)
        {
            _messenger.Register(
                recipient,
                NotificationScope.Public,
                action);
        }

        void IStandardElementModelMessenger.Register<TMessage>(
            object recipient,
            bool receiveDerivedMessagesToo,
            Action<TMessage> action)
        {
            _messenger.Register(
                recipient,
                NotificationScope.Model,
                receiveDerivedMessagesToo,
                action);
        }

        void IStandardElementModelMessenger.Register<TMessage>(
            object recipient,
            Action<TMessage> action)
        {
            _messenger.Register(
                recipient,
                NotificationScope.Model,
                action);
        }

        /// <summary>
        /// Links this model to a parent. Parent-scoped messages become the parent's
        /// ForwardNotification and Public ones its BroadcastNotification, so a message climbs one
        /// level for each link. Both registrations use this as the recipient, so Unregister(this)
        /// removes them.
        /// </summary>
        void IParentElementModelMessenger.Register<TMessage>(IParentElementModelMessenger to)
        {
            _messenger.Register<TMessage>(
                this,
                NotificationScope.Parent,
                (n) => to.ForwardNotification<TMessage>(n));

            _messenger.Register<TMessage>(
                this,
                NotificationScope.Public,
                (n) => to.BroadcastNotification<TMessage>(n));
        }

        public void Unregister(
            object recipient)
        {
            _messenger.Unregister(recipient);
        }

        /// <summary>
        /// Sends under Model, then Parent, then Public only when isPublic. For example, with
        /// isPublic false the message reaches local elements and the parent but no public listener.
        /// Because of Task.Run the caller does not wait, and handler exceptions never reach it.
        /// </summary>
        void IStandardElementModelMessenger.SendNotification<T>(
            T notification,
            bool isPublic)
        {
            Task.Run(() =>
            {
                _messenger.Send(notification, NotificationScope.Model);
                _messenger.Send(notification, NotificationScope.Parent);

                if (isPublic)
                    _messenger.Send(notification, NotificationScope.Public);
            });
        }

        void IParentElementModelMessenger.ForwardNotification<TMessage>(
            TMessage notification)
        {
            Task.Run(() =>
            {
                _messenger.Send(notification, NotificationScope.Model);
                _messenger.Send(notification, NotificationScope.Parent);
            });
        }

        void IParentElementModelMessenger.BroadcastNotification<TMessage>(
            TMessage notification)
        {
            // Sends only under Public scope, so the message reaches public listeners and, through
            // any parent link, the next parent, but not this model's elements.
            Task.Run(() => _messenger.Send(notification, NotificationScope.Public));
        }
    }
}
