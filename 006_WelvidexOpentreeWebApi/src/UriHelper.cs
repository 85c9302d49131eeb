using System;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;

// ReSharper disable once CheckNamespace
namespace Welvidex.Opentree.WebApi
{
    /// <summary>
    /// Provides methods that can manipulate <see cref="Uri"/> objects.
    /// </summary>
    public static class UriHelper
    {
        /// <summary>
        /// Compares two instances of <see cref="Uri"/>
        /// </summary>
        /// <param name="first">
        /// The first <see cref="Uri"/> to compare
        /// </param>
        /// <param name="second">
        /// The second <see cref="Uri"/> to compare
        /// </param>
        /// <returns>
        /// True if they are equivalent, False otherwise.
        /// </returns>
        public static bool AreEqual(this Uri first, Uri second)
        {
            // Reference equality, which also covers both being null.
            if (first == second)
            {
                return true;
            }

            // A null Uri and one with an empty original string count as equal.
            if (first.IsNullOrEmpty() && second.IsNullOrEmpty())
            {
                return true;
            }

            // Compares scheme, host, port, path and query, unescaped and case-insensitively.
            // Fragment and user info are ignored.
            return Uri.Compare(first, second, UriComponents.HttpRequestUrl, UriFormat.Unescaped, StringComparison.OrdinalIgnoreCase) == 0;
        }

        /// <summary>
        /// Determines whether or not the specified <see cref="Uri"/> is null or empty.
        /// </summary>
        /// <param name="input">
        /// The <see cref="Uri"/> to be evaluated
        /// </param>
        /// <returns>
        /// True if the <paramref name="input"/> is null or empty, False otherwise.
        /// </returns>
        public static bool IsNullOrEmpty(this Uri input)
        {
            if (input == null)
            {
                return true;
            }

            if (string.IsNullOrEmpty(input.OriginalString))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Gets the current fully qualified domain name of this machine.
        /// </summary>
        /// <returns>
        /// A string representing the fully qualified domain name of this machine in lower case.
        /// </returns>
        public static string GetFullyQualifiedDomainName()
        {
            string domainName = IPGlobalProperties.GetIPGlobalProperties().DomainName;
            string hostname = Dns.GetHostName();

            // Appends the domain unless the host name already contains it, for example "box" with
            // "corp.local" gives "box.corp.local". An empty domain is always contained, so only
            // the host name is returned. The result is lower case.
            return !hostname.Contains(domainName) ? (hostname + "." + domainName).ToLower() : hostname.ToLower();
        }

        /// <summary>
        /// Generates a <see cref="Uri"/> from it's base allowing for source intelligence
        /// </summary>
        /// <param name="scheme">
        /// Represents the scheme portion of a Uri e.g. net.pipe
        /// </param>
        /// <param name="hostname">
        /// Represents the host name portion of a URI
        /// </param>
        /// <param name="relativeAddress">
        /// Represents the rest of the URI should be a best practice url path e.g. /services/serviceName
        /// </param>
        /// <returns>
        /// An instance of <see cref="Uri"/> created from the three main parts parameters.
        /// </returns>
        public static Uri Combine(string scheme, string hostname, string relativeAddress)
        {
            // delegate to the other overload implementation
            return Combine(scheme, hostname, 0, relativeAddress);
        }

        /// <summary>
        /// Generates a <see cref="Uri"/> from it's base allowing for source intelligence
        /// </summary>
        /// <param name="scheme">
        /// Represents the scheme portion of a Uri e.g. net.pipe
        /// </param>
        /// <param name="serviceName">
        /// Represents the service host name portion of a URI, may include some extra segments
        /// </param>
        /// <param name="port">
        /// Represents a Port if needed.
        /// </param>
        /// <param name="relativeAddress">
        /// Represents the rest of the URI should be a best practice url path e.g. /services/serviceName
        /// </param>
        /// <returns>
        /// An instance of <see cref="Uri"/> created from the three main parts parameters
        /// </returns>
        public static Uri Combine(string scheme, string serviceName, int port, string relativeAddress)
        {
            // takes the first segment as a hostname e.g. announcer in the case of service name = announcer/grassing/..
            string[] segments = serviceName.Split('/');
            // The first segment of serviceName becomes the host. For net.pipe the host is this
            // machine's fully qualified name and no port is written. Port 0 also omits the port.
            string hostname = segments.First();

            // we want to create an address
            // the hostname is the first part of the service name
            // we combine the remaining traling segments with the relative address to create a url
            string address = string.Format(
                "{0}://{1}{2}/{3}",
                scheme,
                scheme.Equals("net.pipe", StringComparison.InvariantCultureIgnoreCase)
                    ? GetFullyQualifiedDomainName()
                    : hostname,
                scheme.Equals("net.pipe", StringComparison.InvariantCultureIgnoreCase) || port == 0 ? string.Empty : string.Format(":{0}", port),
                string.Join(
                    "/",
                    segments.Skip(1)
                        .Concat(relativeAddress.Split('/'))
                        .Where(part => !string.IsNullOrEmpty(part))
                        .ToArray()));

            return new Uri(address);
        }
    }
}
