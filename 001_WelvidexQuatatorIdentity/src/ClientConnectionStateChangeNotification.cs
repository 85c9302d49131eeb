/*
 * Notification whose Context reports the online flag, for example "Online set to True", and whose
 * DefaultScope joins ClientId and UserId as Client:{ClientId}/{UserId}. UserDisplayName is its
 * only settable INotification member.
 */
using System;

namespace Welvidex.Opentree.Identity {
    public class ClientConnectionStateChangeNotification : INotification{
        public string ClientId { get; set; }
        public string Location { get; set; }
        public bool Online { get; set; }
        public int UserId { get; set; }
        public string Thumbprint { get; set; }
        public string SessionId { get; set; }

        public string Action => "Client Activity State Updated";
        public string Context => $"Online set to {Online}";
        public string UserDisplayName { get; set; }

        public string DefaultScope => $"Client:{ClientId}/{UserId}";
    }
}
