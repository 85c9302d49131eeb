/*
 * Builds service addresses for a cluster directly from the cluster root and the service name, with
 * no network request. The root is normalised once when it is set, and each name is normalised on
 * lookup; the two are then joined with one slash.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Net.Http;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;
using Serilog;
using Welvidex.Opentree.WebApi;

namespace Welvidex.Opentree
{
    /// <inheritdoc />
    /// <summary>
    /// Represents an implementation of the cluster directory for Azure Service Fabric
    /// </summary>
    public class AzureClusterDirectoryElement : IClusterDirectoryElement
    {
        bool _allowUntrustedSSL;

        /// <inheritdoc />
        [SuppressMessage("Microsoft.Security", "CA2119:SealMethodsThatSatisfyPrivateInterfaces", Justification = "Require non-sealed method in order to support dynamic proxy")]
        public string ClusterRootAddress { get; private set; }

        /// <inheritdoc />
        public void SetClusterRootAddress(string clusterRootAddress, bool allowUntrustedSSL)
        {
            _allowUntrustedSSL = allowUntrustedSSL;
            // Example: "root\\" has its trailing backslash trimmed to give "root"; any inner
            // backslashes become '/'.
            ClusterRootAddress = clusterRootAddress.TrimEnd('/', '\\').Replace('\\', '/');
        }

        public Task<Uri> GetServiceAddress(string wellKnownServiceName, CancellationToken cancellationToken = default)
        {
            Log.Verbose($"{this}: Getting service address for '{wellKnownServiceName}'");
            // Example: "\\svc\\a/" becomes "/svc/a/" and then "svc/a", so the result is root +
            // "/svc/a".
            var refinedServiceName = wellKnownServiceName.Replace('\\', '/').TrimStart('/').TrimEnd('/');
            // Returns a completed task; the cancellation token is not used.
            return Task.FromResult(new Uri((ClusterRootAddress + "/" + refinedServiceName)));
        }
    }
}
