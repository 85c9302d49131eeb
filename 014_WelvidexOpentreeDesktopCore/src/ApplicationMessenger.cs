/*
 * Wraps a private MvvmLight Messenger so that strongly typed messages can be exchanged through one
 * instance. Register, Send and Unregister pass straight through to it. SendAsync wraps the payload
 * in an AsyncMessage and returns that message's task, which completes only when a handler added
 * through RegisterAsync finishes or throws. If no such handler is registered for the type, nothing
 * completes the task. SendNonGeneric uses reflection to reach the generic Send with the payload's
 * runtime type.
 */
using System;
using System.Diagnostics.Tracing;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using GalaSoft.MvvmLight.Messaging;

namespace Welvidex.Opentree.Desktop.Core
{
	/// <summary>
	/// Used for inter-app/service communication
	/// </summary>
	internal class AsyncMessage<TMessage> : MessageBase
	{
		public TMessage InnerMessage { get; }

		/// <summary>
		/// TrySetResult and TrySetException let the first handler to finish decide the outcome;
		/// results from any later handlers for the same message are dropped without error.
		/// </summary>
		readonly TaskCompletionSource<object> _source = new TaskCompletionSource<object>();
		public Task<object> Task => _source.Task;

		public AsyncMessage(TMessage innerMessage)
		{
			InnerMessage = innerMessage;
		}

		public void SetResult(object result)
		{
			_source.TrySetResult(result);
		}

		public void SetException(Exception ex)
		{
			_source.TrySetException(ex);
		}
	}

	/// <summary>
	/// Allows strong typed messages to be communicated through the app/service
	/// </summary>
	[IocType(InstanceScope.Shared)]
	internal class ApplicationMessenger : IApplicationMessenger
	{
		/// <summary>
		/// Created here rather than taken from a global default, so a message sent through this
		/// object reaches only recipients registered through this same object.
		/// </summary>
		IMessenger Messenger { get; } = new Messenger();

		public void Register<TMessage>(object recipient,
			Action<TMessage> action, bool keepTargetAlive = false)
		{
			Messenger.Register(recipient, action, keepTargetAlive);
		}

		public void Register<TMessage>(object recipient, object token,
			Action<TMessage> action, bool keepTargetAlive = false)
		{
			Messenger.Register(recipient, token, action, keepTargetAlive);
		}

		public void Register<TMessage>(object recipient, object token,
			bool receiveDerivedMessagesToo, Action<TMessage> action,
			bool keepTargetAlive = false)
		{
			Messenger.Register(recipient, token, receiveDerivedMessagesToo,
				action, keepTargetAlive);
		}

		public void Register<TMessage>(object recipient,
			bool receiveDerivedMessagesToo, Action<TMessage> action,
			bool keepTargetAlive = false)
		{
			Messenger.Register(recipient, receiveDerivedMessagesToo,
				action, keepTargetAlive);
		}

		public void Send<TMessage>(TMessage message)
		{
			Messenger.Send(message);
		}

		public void Send<TMessage, TTarget>(TMessage message)
		{
			Messenger.Send<TMessage, TTarget>(message);
		}

		public void Send<TMessage>(TMessage message, object token)
		{
			Messenger.Send(message, token);
		}

		public void SendNonGeneric(object message, object token)
		{
			// Keeps only the Send overloads with exactly one generic argument, which excludes
			// Send<TMessage, TTarget>; the parameter count then picks between (message) and
			// (message, token).
			var methodInfos = typeof(IMessenger).GetMethods(BindingFlags.Public | BindingFlags.Instance)
				.Where(i => i.Name.Equals(nameof(Send), StringComparison.Ordinal)
							&& i.ContainsGenericParameters
							&& i.GetGenericArguments().Count() == 1);

			// MakeGenericMethod uses the runtime type, so an object that is really a string
			// reaches Action<string> handlers. A null message throws at GetType, and exceptions
			// from handlers arrive wrapped in TargetInvocationException.
			var sendMethod = methodInfos.Where(i => i.GetParameters().Count() == 2).First().MakeGenericMethod(message.GetType());
			sendMethod.Invoke(Messenger, new object[] { message, token });
		}

		public void SendNonGeneric(object message)
		{
			var methodInfos = typeof(IMessenger).GetMethods(BindingFlags.Public | BindingFlags.Instance)
				.Where(i => i.Name.Equals(nameof(Send), StringComparison.Ordinal)
							&& i.ContainsGenericParameters
							&& i.GetGenericArguments().Count() == 1);

			var sendMethod = methodInfos.Where(i => i.GetParameters().Count() == 1).First().MakeGenericMethod(message.GetType());
			sendMethod.Invoke(Messenger, new object[] { message });
		}

		public void Unregister(object recipient)
		{
			Messenger.Unregister(recipient);
		}

		public void Unregister<TMessage>(object recipient)
		{
			Messenger.Unregister<TMessage>(recipient);
		}

		public void Unregister<TMessage>(object recipient, object token)
		{
			Messenger.Unregister<TMessage>(recipient, token);
		}

		public void Unregister<TMessage>(object recipient, Action<TMessage> action)
		{
			Messenger.Unregister(recipient, action);
		}

		public void Unregister<TMessage>(object recipient, object token, Action<TMessage> action)
		{
			Messenger.Unregister(recipient, token, action);
		}

		public Task SendAsync<TMessage>(TMessage message)
		{
			var tm = new AsyncMessage<TMessage>(message);
			// Send returns once each handler reaches its first await; the task returned below
			// completes later, when the handler reports through SetResult or SetException.
			Messenger.Send(tm);

			return tm.Task;
		}

		public async Task<TResult> SendAsync<TMessage, TResult>(TMessage message)
		{
			var tm = new AsyncMessage<TMessage>(message);
			Messenger.Send(tm);

			// The cast runs on whatever the handler returned. A handler of the Func<TMessage,
			// Task> kind yields null, which fails to unbox when TResult is a value type such as
			// int.
			return (TResult)await tm.Task;
		}

		public void RegisterAsync<TMessage>(object recipient, object token,
			Func<TMessage, Task<object>> action, bool keepTargetAlive = false)
			where TMessage : MessageBase
		{
			// Overload resolution chooses the Task<object> overload here, because the argument
			// converts to it by identity.
			RegisterAsync(recipient, token, false, action, keepTargetAlive);
		}

		public void RegisterAsync<TMessage>(object recipient, object token,
			bool receiveDerivedMessagesToo, Func<TMessage, Task<object>> action,
			bool keepTargetAlive = false)
		{
			if (recipient == null)
			{
				throw new ArgumentNullException(nameof(recipient));
			}

			if (action == null)
			{
				throw new ArgumentNullException(nameof(action));
			}

			// Registers for AsyncMessage<TMessage>, so a plain Send of TMessage never reaches this
			// handler. The derived-message flag is matched against the wrapper type, not against
			// subclasses of TMessage. The async lambda runs as an Action, so the catch below is
			// what carries a failure back to the sender.
			Messenger.Register<AsyncMessage<TMessage>>(recipient, token, receiveDerivedMessagesToo,
				async m =>
				{
					try
					{
						var result = await action(m.InnerMessage);
						m.SetResult(result);
					}
					catch(Exception ex)
					{
						m.SetException(ex);
					}
				},
				keepTargetAlive);
		}

		public void RegisterAsync<TMessage>(object recipient,
			Func<TMessage, Task> action, bool keepTargetAlive = false)
		{
			// Uses no token and exact-type matching, and goes through the non-returning overload.
			RegisterAsync(recipient, null, false, action, keepTargetAlive);
		}

		public void RegisterAsync<TMessage>(object recipient, bool receiveDerivedMessagesToo,
			Func<TMessage, Task> action, bool keepTargetAlive = false)
		{
			RegisterAsync(recipient, null, receiveDerivedMessagesToo, action, keepTargetAlive);
		}

		public void RegisterAsync<TMessage>(object recipient, object token,
			Func<TMessage, Task> action, bool keepTargetAlive = false)
		{
			RegisterAsync(recipient, token, false, action, keepTargetAlive);
		}

		public void RegisterAsync<TMessage>(object recipient, object token,
			bool receiveDerivedMessagesToo, Func<TMessage, Task> action,
			bool keepTargetAlive = false)
		{
			if (recipient == null)
			{
				throw new ArgumentNullException(nameof(recipient));
			}

			if (action == null)
			{
				throw new ArgumentNullException(nameof(action));
			}

			Messenger.Register<AsyncMessage<TMessage>>(recipient, token, receiveDerivedMessagesToo,
				async m =>
				{
					try
					{
						await action(m.InnerMessage);
						// Completes with null once the action has finished, since this kind of
						// handler produces no value.
						m.SetResult(null);
					}
					catch(Exception ex)
					{
						m.SetException(ex);
					}
				},
				keepTargetAlive);
		}
	}
}
