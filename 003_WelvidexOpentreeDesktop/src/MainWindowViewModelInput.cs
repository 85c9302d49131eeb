/*
 * Bundles a path, a cluster connection and a cancellation token for the main window view model.
 * Only the connection must be non-null.
 */
using System;
using System.Threading;

namespace Welvidex.Opentree.Desktop
{
    public class MainWindowViewModelInput
    {
        public string Path { get; }
        public IClusterModel Connection { get; }
        public CancellationToken CancellationToken { get; }

        public MainWindowViewModelInput(string path, IClusterModel connection, CancellationToken cancellationToken)
        {
            Path = path;
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }
}
