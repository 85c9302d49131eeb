/*
 * Notification whose Context is the client name, or an empty string when that is null. It is
 * scoped as Client:{ClientId}/{UserId}.
 */
using System;

namespace Welvidex.Opentree.Identity
{
    public class ClientRevokedNotification : INotification
    {
        public string ClientId { get; set; }
        public string ClientName { get; set; }
        public int UserId { get; set; }

        public string Action => "Client Access Revoked";
        public string Context => ClientName??"";
        public string UserDisplayName { get; set; }

        public string DefaultScope => $"Client:{ClientId}/{UserId}";
    }
}
