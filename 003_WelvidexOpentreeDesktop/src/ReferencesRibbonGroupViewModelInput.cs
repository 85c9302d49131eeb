/*
 * Carries the view id, connection and cancellation token that the reference tab builds for its
 * references group in Initialise. Construction throws on an empty view id or a null connection;
 * the token, a struct, needs no check.
 */
namespace Welvidex.Opentree.Desktop
{
    using System;
    using System.Threading;
    using Welvidex.Opentree;

    internal class ReferencesRibbonGroupViewModelInput
    {
        public Guid ViewId { get; }

        public IClusterModel Connection { get; }

        public CancellationToken CancellationToken { get; }

        public ReferencesRibbonGroupViewModelInput(Guid viewId, IClusterModel connection, CancellationToken cancellationToken)
        {
            if (viewId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(viewId));
            }

            ViewId = viewId;

            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }
}
