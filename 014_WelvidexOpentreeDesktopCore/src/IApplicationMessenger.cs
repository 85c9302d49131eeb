using System;
using System.Threading.Tasks;

namespace Welvidex.Opentree.Desktop.Core
{
    /// <summary>
    /// Provides a loosely-coupled messaging system in Core.  
    /// </summary>
    /// <remarks>
    /// Sending a message will notify all subsribers. Subscribers to the messages are the recipients, relying upon on a token.
    /// A token is defined by its type and string only make it matching. 
    /// Messages are about things, while tokens are about the actors requiring that thing, the token having a textual value in a way to identify the command is the most used ATM. 
    /// 
    /// You can Register some recipient with or without token, the matching is performed by calling either the non-generic method SendNonGeneric or
    /// the generic version Send. In any case, if you pass a token, only the subscribers registered for that token will be considered, regardless of
    /// whether you used the generic of the non-generic method.
    /// </remarks>
    public interface IApplicationMessenger
    {
        /// <summary>Registers a recipient for a type of message TMessage.</summary>
        /// <param name="recipient">The recipient that will receive the messages.</param>
        /// <param name="action">The action that will be executed when a message
        /// of type TMessage is sent.</param>
        /// <param name="keepTargetAlive">If true, the target of the Action will
        /// be kept as a hard reference, which might cause memory leaks. You should only
        /// set keepTargetAlive to true if you know what you're doing. For example, if you're
        /// running an experiment and want to pass a stopwatch as the recipient, you want
        /// to make sure it doesn't get garbage collected.</param>
        void Register<TMessage>(object recipient, Action<TMessage> action, bool keepTargetAlive = false);

        /// <summary>Registers a recipient for a type of message TMessage.
        /// The action parameter will be executed when a message of type TMessage
        /// is sent.</summary>
        /// <param name="recipient">The recipient that will receive the messages.</param>
        /// <param name="token">A token for a messaging channel. If a recipient registers
        /// using a token, and a sender sends a message using the same token, then this
        /// message will be delivered to the recipient. Other recipients who did not
        /// use a token when registering (or who used a different token) will not
        /// get the message. Similarly, messages sent without any token, or with a different
        /// token, won't be delivered to that recipient.</param>
        /// <param name="action">The action that will be executed when a message
        /// of type TMessage is sent.</param>
        /// <param name="keepTargetAlive">If true, the target of the Action will
        /// be kept as a hard reference, which might cause memory leaks. You should only
        /// set keepTargetAlive to true if you know what you're doing. For example, if you're
        /// running an experiment and want to pass a stopwatch as the recipient, you want
        /// to make sure it doesn't get garbage collected.</param>
        void Register<TMessage>(object recipient, object token, Action<TMessage> action, bool keepTargetAlive = false);

        /// <summary>
        /// Registers the specified recipient.
        /// </summary>
        /// <typeparam name="TMessage">The type of the message.</typeparam>
        /// <param name="recipient">The recipient.</param>
        /// <param name="token">The token.</param>
        /// <param name="receiveDerivedMessagesToo">Whether or not to recieved derived messages too.</param>
        /// <param name="action">The action.</param>
        /// <param name="keepTargetAlive">If true, the target of the Action will
        /// be kept as a hard reference, which might cause memory leaks. You should only
        /// set keepTargetAlive to true if you know what you're doing. For example, if you're
        /// running an experiment and want to pass a stopwatch as the recipient, you want
        /// to make sure it doesn't get garbage collected.</param>
        void Register<TMessage>(object recipient,
                                object token,
                                bool receiveDerivedMessagesToo,
                                Action<TMessage> action,
                                bool keepTargetAlive = false);
     
        /// <summary>
        /// Registers the specified recipient.
        /// </summary>
        /// <typeparam name="TMessage">The type of the message.</typeparam>
        /// <param name="recipient">The recipient.</param>
        /// <param name="receiveDerivedMessagesToo">Whether or not to recieved derived messages too.</param>
        /// <param name="action">The action.</param>
        /// <param name="keepTargetAlive">If true, the target of the Action will
        /// be kept as a hard reference, which might cause memory leaks. You should only
        /// set keepTargetAlive to true if you know what you're doing. For example, if you're
        /// running an experiment and want to pass a stopwatch as the recipient, you want
        /// to make sure it doesn't get garbage collected.</param>
        void Register<TMessage>(object recipient,
                                bool receiveDerivedMessagesToo,
                                Action<TMessage> action,
                                bool keepTargetAlive = false);

        /// <summary>Sends a message to communicate to the other parts of the
        /// program that something happened. Any recipient having registered for
        /// this kind of message will eventually be called with this message as
        /// argument.</summary>
        /// <typeparam name="TMessage">The type of message that will be sent.</typeparam>
        /// <param name="message">The message to send to registered recipients.</param>
        void Send<TMessage>(TMessage message);

        /// <summary>Sends a message to communicate to the other parts of the
        /// program that something happened. Any recipient having registered for
        /// this kind of message will eventually be called with this message as
        /// argument.</summary>
        /// <typeparam name="TMessage">The type of message that will be sent.</typeparam>
        /// <param name="message">The message to send to registered recipients.</param>
        void Send<TMessage, TTarget>(TMessage message);

        /// <summary>
        /// Sends a message to communicate to the other parts of the
        /// program that something happened. Any recipient having registered for
        /// this kind of message will eventually be called with this message as
        /// argument.
        /// <para>Additionally, if a token is used, only recipients having registered
        /// with the same token will get the message. Recipients registering without
        /// any token will not receive the message.</para>
        /// </summary>
        /// <typeparam name="TMessage">The type of message that will be sent.</typeparam>
        /// <param name="message">The message to send to registered recipients.</param>
        /// <param name="token">A token for a messaging channel. If a recipient registers
        /// using a token, and a sender sends a message using the same token, then this
        /// message will be delivered to the recipient. Other recipients who did not
        /// use a token when registering (or who used a different token) will not
        /// get the message. Similarly, messages sent without any token, or with a different
        /// token, won't be delivered to that recipient</param>
        void Send<TMessage>(TMessage message, object token);

        /// <summary>Sends a message to communicate to the other parts of the
        /// program that something happened. Any recipient having registered for
        /// this kind of message will eventually be called with this message as
        /// argument.</summary>
        /// <typeparam name="TMessage">The type of message that will be sent.</typeparam>
        /// <param name="message">The message to send to registered recipients.</param>
        void SendNonGeneric(object message);

        /// <summary>
        /// Sends a message to communicate to the other parts of the
        /// program that something happened.
        /// <para>Any recipient having registered for
        /// this kind of message will eventually be called with this message as
        /// argument.</para>
        /// <para>Additionally, if a token is used, only recipients having registered
        /// with the same token will get the message. Recipients registering without
        /// any token will not receive the message.</para>
        /// </summary>
        void SendNonGeneric(object message, object token);

        /// <summary>
        /// Unregisters recipients from messages. All recipients registered for this
        /// object instance will also stop receiving messages if they were registered
        /// without a token. If they were registered with a token, they will stop
        /// receiving those messages sent with the same token.
        /// </summary>
        /// <param name="recipient">The object to unregister.</param>
        void Unregister(object recipient);

        /// <summary>
        /// Unregisters recipients from messages of type TMessage.
        /// </summary>
        /// <typeparam name="TMessage">The type of messages for which the recipeint should
        /// be unregistered.</typeparam>
        /// <param name="recipient">The object to unregister.</param>
        void Unregister<TMessage>(object recipient);

        /// <summary>
        /// Unregisters recipients from messages with a specific token. The registration
        /// will be maintained for other tokens, or when sending without any token.
        /// </summary>
        /// <typeparam name="TMessage">The type of messages for which the recipeint should
        /// be unregistered.</typeparam>
        /// <param name="recipient">The object to unregister.</param>
        /// <param name="token">The token for which the recipient should stop receiving messages.</param>
        void Unregister<TMessage>(object recipient, object token);

        /// <summary>
        /// Unregisters messages recipients from messages with a specific action.
        /// </summary>
        /// <typeparam name="TMessage">The type of messages for which the recipeint should
        /// be unregistered.</typeparam>
        /// <param name="recipient">The object to unregister.</param>
        /// <param name="action">The action that used for register</param>
        void Unregister<TMessage>(object recipient, Action<TMessage> action);

        /// <summary>
        /// Unregisters messages recipients from messages with a specific action.
        /// </summary>
        /// <typeparam name="TMessage">The type of messages for which the recipeint should
        /// be unregistered.</typeparam>
        /// <param name="recipient">The object to unregister.</param>
        /// <param name="action">The action that used for register</param>
        /// <param name="token">The token for which the recipient should stop receiving messages.</param>
        void Unregister<TMessage>(object recipient, object token, Action<TMessage> action);

        /// <summary>
        /// Sends a message to communicate to the other parts of the
        /// program that something happened. Any recipient having registered for
        /// this kind of message will eventually be called with this message as
        /// argument.
        /// </summary>
        /// <typeparam name="TMessage">The type of message that will be sent.</typeparam>
        /// <param name="message">The message to send to registered recipients.</param>
        Task SendAsync<TMessage>(TMessage message);

        /// <summary>
        /// Sends a message to communicate to the other parts of the program that something happened. Any recipient having registered for this kind of message will eventually be called with this message as argument.
        /// Also called to communicate to the other parts of the program, TResult(on or more)
        /// recippient of message can take respond and that will be evaluated and added along with return task.
        /// </summary>
        /// <typeparam name="TMessage">The type of message that will be sent.</typeparam>
        /// <typeparam name ="TResult">The type of result, expected from the respondent.</typeparam>
        /// <param name="message">The message to send to registered recipients.</param>
        /// <returns>Task with list of respomse wrapped into the type of TResult provided.</returns>
        Task<TResult> SendAsync<TMessage, TResult>(TMessage message);

        /// <summary>
        /// Registers the specified recipient.
        /// </summary>
        /// <typeparam name="TMessage">The type of the message.</typeparam>
        /// <param name="recipient">The recipient.</param>
        /// <param name="receiveDerivedMessagesToo">Whether or not to recieved derived messages too.</param>
        /// <param name="action">The action.</param>
        /// <param name="keepTargetAlive">If true, the target of the Action will
        /// be kept as a hard reference, which might cause memory leaks. You should only
        /// set keepTargetAlive to true if you know what you're doing. For example, if you're
        /// running an experiment and want to pass a stopwatch as the recipient, you want
        /// to make sure it doesn't get garbage collected.</param>
        void RegisterAsync<TMessage>(object recipient,
                                     bool receiveDerivedMessagesToo,
                                     Func<TMessage, Task> action,
                                     bool keepTargetAlive = false);

        /// <summary>Registers a recipient for a type of message TMessage.</summary>
        /// <param name="recipient">The recipient that will receive the messages.</param>
        /// <param name="action">The action that will be executed when a message
        /// of type TMessage is sent.</param>
        /// <param name="keepTargetAlive">If true, the target of the Action will
        /// be kept as a hard reference, which might cause memory leaks. You should only
        /// set keepTargetAlive to true if you know what you're doing. For example, if you're
        /// running an experiment and want to pass a stopwatch as the recipient, you want
        /// to make sure it doesn't get garbage collected.</param>
        void RegisterAsync<TMessage>(object recipient, Func<TMessage, Task> action, bool keepTargetAlive = false);

        /// <summary>
        /// Registers the specified recipient.
        /// </summary>
        /// <typeparam name="TMessage">The type of the message.</typeparam>
        /// <param name="recipient">The recipient.</param>
        /// <param name="token">The token.</param>
        /// <param name="receiveDerivedMessagesToo">Whether or not to recieved derived messages too.</param>
        /// <param name="action">The action.</param>
        /// <param name="keepTargetAlive">If true, the target of the Action will
        /// be kept as a hard reference, which might cause memory leaks. You should only
        /// set keepTargetAlive to true if you know what you're doing. For example, if you're
        /// running an experiment and want to pass a stopwatch as the recipient, you want
        /// to make sure it doesn't get garbage collected.</param>
        void RegisterAsync<TMessage>(object recipient,
                                     object token,
                                     bool receiveDerivedMessagesToo,
                                     Func<TMessage, Task> action,
                                     bool keepTargetAlive = false);

        /// <summary>Registers a recipient for a type of message TMessage.
        /// The action parameter will be executed when a message of type TMessage
        /// is sent.</summary>
        /// <param name="recipient">The recipient that will receive the messages.</param>
        /// <param name="token">A token for a messaging channel. If a recipient registers
        /// using a token, and a sender sends a message using the same token, then this
        /// message will be delivered to the recipient. Other recipients who did not
        /// use a token when registering (or who used a different token) will not
        /// get the message. Similarly, messages sent without any token, or with a different
        /// token, won't be delivered to that recipient.</param>
        /// <param name="action">The action that will be executed when a message
        /// of type TMessage is sent.</param>
        /// <param name="keepTargetAlive">If true, the target of the Action will
        /// be kept as a hard reference, which might cause memory leaks. You should only
        /// set keepTargetAlive to true if you know what you're doing. For example, if you're
        /// running an experiment and want to pass a stopwatch as the recipient, you want
        /// to make sure it doesn't get garbage collected.</param>
        void RegisterAsync<TMessage>(object recipient, object token, Func<TMessage, Task> action, bool keepTargetAlive = false);
    }
}
