/*
 * Looks up the local machine's host name through DNS and returns the first IPv4 address in the
 * resolved list, as text.
 */
using System;
using System.Net;
using System.Net.Sockets;

namespace Welvidex.Opentree
{
    public static class LocalEnvironment
    {
        /// <summary>
        /// FROM StackOverflow https://stackoverflow.com/questions/6803073/get-local-ip-address
        /// </summary>
        /// <returns></returns>
        public static string GetLocalIPAddress()
        {
            IPHostEntry host;
            host = Dns.GetHostEntry(Dns.GetHostName());
            foreach (IPAddress ip in host.AddressList)
            {
                // IPv6 entries are skipped; when the list holds no IPv4 address, the loop ends and
                // a plain Exception is thrown.
                if (ip.AddressFamily == AddressFamily.InterNetwork)
                {
                    return ip.ToString();
                }
            }
            throw new Exception("Local IP Address Not Found!");
        }
    }
}
