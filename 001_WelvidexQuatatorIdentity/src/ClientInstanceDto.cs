/*
 * Plain settable data for one client instance, with no logic or defaults.
 */
namespace Welvidex.Opentree.Identity {
    public class ClientInstanceDto {
        public string Location { get; set; }

        public bool Online { get; set; }

        public string Thumbprint { get; set; }

        public string SessionId { get; set; }
    }
}
