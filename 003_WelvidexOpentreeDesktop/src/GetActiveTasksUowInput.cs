/*
 * Input for a unit of work that gets active tasks. It holds the cluster connection, which must not
 * be null, and the cancellation token the work is to observe.
 */
using System;
using System.Threading;

namespace Welvidex.Opentree.Desktop
{
    public class GetActiveTasksUowInput
    {
        public IClusterModel Connection { get; }
        public CancellationToken CancellationToken { get; }

        public GetActiveTasksUowInput(IClusterModel connection, CancellationToken cancellationToken)
        {
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }
}
