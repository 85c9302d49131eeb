/*
 * Returns the MAC address of the first network interface that is up, in the order the platform
 * lists them, or an empty string when none is up.
 */
using System.Collections.Generic;
using System.Net.NetworkInformation;

namespace Welvidex.Opentree.WebApi
{
    /// <summary>
    /// Thumbprint
    /// </summary>
    public static class Thumbprint
    {
        /// <summary>
        /// Gets the Mac address thumbprint value
        /// </summary>
        /// <returns>Thumbrpint</returns>
        public static string Get()
        {
            var macAddresses = new List<string>();

            foreach (var networkInterface in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (networkInterface.OperationalStatus == OperationalStatus.Up)
                {
                    macAddresses.Add(networkInterface.GetPhysicalAddress().ToString());

                    // The loop stops at the first interface that is up, so the list holds at most
                    // one entry and Join simply returns it.
                    break;
                }
            }

            return string.Join(string.Empty, macAddresses);
        }
    }
}
