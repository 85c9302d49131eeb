/*
 * Declares a synchronous, cancellable refresh of a cluster directory's cache.
 */
using System.Threading;

namespace Welvidex.Opentree
{
    public interface IRefreshableClusterDirectory
    {
        void RefreshCache(CancellationToken cancellationToken);
    }
}
