/*
 * Carries the cluster connection and cancellation token that the reference tab passes on to both
 * of its groups. A null connection is rejected, while the token may be default.
 */
namespace Welvidex.Opentree.Desktop
{
    using System;
    using System.Threading;
    using Welvidex.Opentree;

    internal class ReferenceRibbonTabViewModelInput
    {
        public IClusterModel Connection { get; }

        public CancellationToken CancellationToken { get; }

        public ReferenceRibbonTabViewModelInput(IClusterModel connection, CancellationToken cancellationToken)
        {
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }
}
