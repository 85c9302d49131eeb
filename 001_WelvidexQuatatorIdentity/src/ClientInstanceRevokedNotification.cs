/*
 * Notification with a fixed Action, a Context joining ClientName and Location with " from ", and
 * DefaultScope Client:{ClientId}/{UserId}. A null part joins as empty.
 */
using System;

namespace Welvidex.Opentree.Identity
{
    public class ClientInstanceRevokedNotification : INotification
    {
        public string ClientId { get; set; }
        public string ClientName { get; set; }
        public string Location { get; set; }
        public int UserId { get; set; }

        public string Action => "Client Instance Access Revoked";
        public string Context => ClientName + " from " + Location;
        public string UserDisplayName { get; set; }

        public string DefaultScope => $"Client:{ClientId}/{UserId}";
    }
}
