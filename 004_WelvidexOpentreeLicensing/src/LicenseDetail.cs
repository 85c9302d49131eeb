/*
 * Holds one feature's name, expiry text and serial number as strings.
 */
namespace Welvidex.Opentree.Licensing
{
    public class LicenseDetail

    {
        public string Feature { get; set; }
        public string ExpirationDate { get; set; }
        public string SerialNumber { get; set; }
    }
}
