/*
 * Holds profile data as plain settable properties, including the creation date as text and a
 * password-update flag.
 */
namespace Welvidex.Opentree.Desktop.Core.Service.Identity
{
    public class GetProfileInfoResponse
    {
        public string Initials { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string TimeZoneName { get; set; }

        public string CreationDate { get; set; }
        
        public bool RequiresPasswordUpdate { get; set; }
    }
}
