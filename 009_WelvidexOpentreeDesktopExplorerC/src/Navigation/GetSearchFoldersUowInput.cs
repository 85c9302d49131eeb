/*
 * Carries the connection, which must not be null, and the cancellation token for a request that
 * loads search folders and the searches filed in them.
 */
using System;
using System.Threading;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    public class GetSearchFoldersUowInput
    {
        public IClusterModel Connection { get; }
        public CancellationToken CancellationToken { get; }

        public GetSearchFoldersUowInput(IClusterModel connection, CancellationToken cancellationToken)
        {
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }
}
