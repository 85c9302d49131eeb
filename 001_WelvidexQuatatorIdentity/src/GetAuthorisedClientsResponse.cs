/*
 * Wraps a ClientDto list; it is null until assigned, since no default list is created.
 */
using System.Collections.Generic;

namespace Welvidex.Opentree.Identity {
    public class GetAuthorisedClientsResponse {
        public List<ClientDto> Clients { get; set; }
    }
}
