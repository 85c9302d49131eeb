using System;
using System.Threading.Tasks;

namespace Welvidex.Opentree.Desktop.Core.Service
{
    /// <summary>
    /// Holds the current cluster connection and resolves service addresses on it by their
    /// well-known names.
    /// </summary>
    public interface INetworkDomain
    {
        /// <summary>
        /// Gets the cluster model.
        /// </summary>
        /// <value>
        /// The connection.
        /// </value>
        IClusterModel Connection { get; set; }

        /// <summary>
        /// Disconnects the cluster model.
        /// </summary>
        void Disconnect();

        /// <summary>
        /// Determines whether the specified service exists.
        /// </summary>
        /// <param name="wellKnownServiceName">Name of the well known service.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<bool> ServiceExists(string wellKnownServiceName, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// Gets the hosted service address.
        /// </summary>
        /// <param name="wellKnownServiceName">Name of the well known service.</param>
        /// <param name="ct">The cancellation token.</param>
        /// <returns>The WebAPI host root address.</returns>
        Task<Uri> GetServiceAddress(string wellKnownServiceName, System.Threading.CancellationToken ct);
    }
}
