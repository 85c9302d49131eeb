using System.Collections.Generic;

namespace Welvidex.Opentree.Identity
{
    /// <summary>
    /// An authorised client with its connected instances.
    /// </summary>
    public class ClientDto
    {
        public string ClientId { get; set; }
        public string ClientName { get; set; }
        public List<ClientInstanceDto> Instances { get; set; } = new List<ClientInstanceDto>();
    }
}
