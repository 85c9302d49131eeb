/*
 * Wraps a SignalR hub connection. Connect takes the cluster model to connect to, both Connect and
 * Disconnect are awaitable and cancellable, and State reports the hub connection state.
 */
using System.Threading.Tasks;
using System.Threading;

using Microsoft.AspNetCore.SignalR.Client;

using Welvidex.Opentree;

namespace Welvidex.Opentree.Desktop
{
    public interface INotificationManager
    {
        HubConnectionState State { get; }

        Task Connect(IClusterModel connection, CancellationToken ct);

        Task Disconnect(CancellationToken ct);
    }
}
