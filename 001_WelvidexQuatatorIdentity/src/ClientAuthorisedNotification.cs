/*
 * Notification with a fixed Action and a Context of the form "ClientName from Location". Its
 * DefaultScope gives, for example, Client:abc/7 when ClientId is abc and UserId is 7, and a null
 * name part joins as empty.
 */
using System;

namespace Welvidex.Opentree.Identity
{
    public class ClientAuthorisedNotification : INotification
    {
        public string ClientId { get; set; }
        public string ClientName { get; set; }
        public string Description { get; set; }
        public string Location { get; set; }
        public bool Online { get; set; }
        public int UserId { get; set; }

        public string Action => "Client Instance Authorised";
        public string Context => ClientName + " from " + Location;
        public string UserDisplayName { get; set; }

        public string DefaultScope => $"Client:{ClientId}/{UserId}";
    }
}
