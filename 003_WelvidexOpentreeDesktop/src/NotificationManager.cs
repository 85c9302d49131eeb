/*
 * Opens a SignalR hub connection to the secured communication service of a cluster and subscribes
 * to BroadcastNotification. Each payload's $type names are checked against allowed types before it
 * is deserialised and forwarded through the application messenger. Connect stores the cluster and
 * token, and OnConnectionClosed reuses them to reconnect after an unrequested close. Disconnect
 * raises _manuallyDisconnecting around StopAsync so that its own close does not reconnect, then
 * disposes the connection and clears it.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Communication.Common;
using Microsoft.AspNetCore.SignalR.Client;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Polly;
using Serilog;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Initialises a connection to the signalr hub
    /// </summary>
    [IocType(InstanceScope.SingleInstance)]
    internal class NotificationManager : INotificationManager
    {
        /// <summary>
        /// With TypeNameHandling.Objects, the deserializer creates whatever types the payload's
        /// $type properties name, which is why EnsureKnownTypes runs first.
        /// </summary>
        private static readonly JsonSerializerSettings _settings = new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Objects };
        /// <summary>
        /// The namespace with its last segment dropped. For Welvidex.Opentree.Desktop this gives
        /// Welvidex.Opentree, the root used by IsProgramType.
        /// </summary>
        private static readonly string                 _rootNamespace = typeof(NotificationManager).Namespace.Substring(0, typeof(NotificationManager).Namespace.LastIndexOf('.'));

        private readonly INotificationManagerAggregateService _ioc;
        private          IClusterModel                        _clusterModel;
        private          HubConnection                        _connection;
        private          CancellationToken                    _cancellationToken;
        /// <summary>
        /// True only during Disconnect, so OnConnectionClosed can tell a requested close from a
        /// dropped one.
        /// </summary>
        private          bool                                 _manuallyDisconnecting;

        /// <summary>
        /// Reports Disconnected when no connection exists, both before the first Connect and after
        /// Disconnect.
        /// </summary>
        public HubConnectionState State => _connection?.State ?? HubConnectionState.Disconnected;

        public NotificationManager(INotificationManagerAggregateService ioc)
        {
            _ioc   = ioc ?? throw new ArgumentNullException(nameof(ioc));
        }

        /// <summary>
        /// Stores the cluster whose communication service hosts the hub
        /// and connects to it.
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="cancellationToken"></param>
        /// <returns>Returns awaitable task</returns>
        public Task Connect(IClusterModel connection, CancellationToken cancellationToken)
        {
            // The stored cluster is reused by the private Connect when OnConnectionClosed
            // reconnects.
            _clusterModel = connection;

            return Connect(cancellationToken);
        }

        /// <summary>
        /// Connects and subscribes to notifications
        /// </summary>
        /// <returns>Returns awaitable task</returns>
        private async Task Connect(CancellationToken cancellationToken)
        {
            try
            {
                // Saved so that the retry policy and a later reconnect see the same token.
                _cancellationToken = cancellationToken;

                if (_cancellationToken.IsCancellationRequested)
                {
                    return;
                }

                var serviceUri = await _clusterModel.Directory().GetServiceAddress("/Communication/Secured", cancellationToken);

                _connection = new HubConnectionBuilder()
                              .WithUrl($"{serviceUri}/hub", options =>
                              {
                                  // The provider reads the identity token on each call rather than
                                  // capturing it once.
                                  options.AccessTokenProvider = () => Task.FromResult(_clusterModel.Identity().Token);

                                  if (_ioc.CoreModel.Service().DisableSSLValidation)
                                  {
                                      options.HttpMessageHandlerFactory = message =>
                                      {
                                          if (message is HttpClientHandler clientHandler)
                                          {
                                              clientHandler.ServerCertificateCustomValidationCallback += (sender, certificate, chain, sslPolicyErrors) => true;
                                          }

                                          return message;
                                      };
                                  }
                              })
                              .Build();

                // Parses the payload, checks its $type names, deserialises it and sends the result
                // through the messenger. Any failure is logged and kept inside the handler.
                _connection.On<Notification>("BroadcastNotification", n =>
                {
                    try
                    {
                        Log.Debug($"{this}: Received BroadcastNotification {n.Payload}");
                        EnsureKnownTypes(JToken.Parse(n.Payload));
                        var message = JsonConvert.DeserializeObject(n.Payload, _settings);
                        _ioc.ApplicationMessenger.SendNonGeneric(message);
                    }
                    catch (Exception e)
                    {
                        Log.Warning($"{this}: unable to handle notification");
                        Log.Error(e.ToString());
                    }
                });

                // Retries every 2 seconds with no limit until the token is cancelled. An exception
                // raised after cancellation is not retried and reaches the catch below. The full
                // error is logged only on the first retry.
                var sendPolicy = Policy.Handle<Exception>(ex => !_cancellationToken.IsCancellationRequested)
                                       .WaitAndRetryForeverAsync(count => TimeSpan.FromSeconds(2), (ex, count, ts) =>
                                       {
                                           if (_cancellationToken.IsCancellationRequested)
                                           {
                                               return;
                                           }

                                           Log.Information($"{this}: unable to connect to signalr hub, retrying in 2 seconds");
                                           if (count == 1)
                                           {
                                               Log.Error(ex.ToString());
                                           }
                                       });

                await sendPolicy.ExecuteAsync(ct => _connection.StartAsync(ct), cancellationToken);

                // Closed is hooked only after StartAsync succeeds.
                if (_connection != null)
                {
                    _connection.Closed += OnConnectionClosed;
                }

                Log.Information($"{this}: connected to signalr hub");
            }
            catch (Exception e)
            {
                Log.Warning($"{this}: unable to connect to signalr hub");
                Log.Error(e.ToString());
            }
        }

        /// <summary>
        /// Walks every descendant property named $type at any depth. It throws
        /// JsonSerializationException for a name that Type.GetType cannot resolve or IsKnownType
        /// rejects. A payload that is not an object or array has nothing checked.
        /// </summary>
        private static void EnsureKnownTypes(JToken payload)
        {
            var typeProperties = (payload as JContainer)?.Descendants().OfType<JProperty>().Where(p => p.Name == "$type") ?? Enumerable.Empty<JProperty>();
            foreach (var property in typeProperties)
            {
                var typeName = (string)property.Value;
                var type     = Type.GetType(typeName, false);
                if (type == null || !IsKnownType(type))
                {
                    throw new JsonSerializationException($"Type '{typeName}' is not permitted in notifications");
                }
            }
        }

        /// <summary>
        /// Arrays are judged by their element type. A generic reference type needs a definition
        /// from System.Collections.Generic or the program namespace, and every argument must be
        /// known: List&lt;string&gt; passes and List&lt;Uri&gt; fails. Other value types, including
        /// generic ones such as KeyValuePair&lt;,&gt;, pass by the last rule without their
        /// arguments being checked.
        /// </summary>
        private static bool IsKnownType(Type type)
        {
            if (type.IsArray)
            {
                return IsKnownType(type.GetElementType());
            }

            if (type.IsGenericType && !type.IsValueType)
            {
                var definition = type.GetGenericTypeDefinition();
                return (definition.Namespace == "System.Collections.Generic" || IsProgramType(definition))
                       && type.GetGenericArguments().All(IsKnownType);
            }

            return type.IsValueType || type == typeof(string) || IsProgramType(type);
        }

        /// <summary>
        /// Matches the root namespace exactly or one of its sub-namespaces. The added dot keeps a
        /// namespace such as Welvidex.OpentreeX from matching.
        /// </summary>
        private static bool IsProgramType(Type type)
        {
            return type.Namespace != null
                   && (type.Namespace == _rootNamespace || type.Namespace.StartsWith(_rootNamespace + ".", StringComparison.Ordinal));
        }

        /// <summary>
        /// Returns at once for a close requested by Disconnect. Otherwise it logs and reconnects
        /// with the saved cluster and token, which builds a new HubConnection.
        /// </summary>
        private async Task OnConnectionClosed(Exception ex)
        {
            Log.Verbose($"{this}: signalr connection closed {(_manuallyDisconnecting ? "manually" : "")}");

            if (_manuallyDisconnecting)
            {
                return;
            }

            Log.Warning($"{this}: signalr connection closed");
            if (ex != null)
            {
                Log.Error(ex.ToString());
            }

            await Connect(_cancellationToken);
        }

        /// <summary>
        /// Disconnect this notification manager and dispose the hub connection.
        /// </summary>
        /// <returns>Returns awaitable task</returns>
        public async Task Disconnect(CancellationToken cancellationToken)
        {
            try
            {
                // The flag is raised before StopAsync so that the Closed event it triggers does
                // not reconnect, and the finally resets it. Errors are logged, not thrown.
                _manuallyDisconnecting = true;
                if (State != HubConnectionState.Disconnected)
                {
                    await _connection.StopAsync(cancellationToken);
                }

                if (_connection != null)
                {
                    await _connection.DisposeAsync();
                    _connection = null;
                }
            }
            catch (Exception e)
            {
                Log.Warning($"{this}: Unable to disconnect signalr hub");
                Log.Error(e.ToString());
            }
            finally
            {
                _manuallyDisconnecting = false;
            }
        }
    }
}
