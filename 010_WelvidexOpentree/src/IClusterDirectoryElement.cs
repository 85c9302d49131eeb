/*
 * Declares a cluster element that keeps a root address, set together with an untrusted-SSL flag,
 * and resolves a service's Uri asynchronously from its well-known name.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Welvidex.Opentree
{
    public interface IClusterDirectoryElement : IClusterElement, IModelElement
    {
        string ClusterRootAddress { get; }

        void SetClusterRootAddress(
            string clusterRootAddress,
            bool allowUntrustedSSL);

        Task<System.Uri> GetServiceAddress(
            string wellKnownServiceName,
            CancellationToken cancellationToken = default);
    }
}
