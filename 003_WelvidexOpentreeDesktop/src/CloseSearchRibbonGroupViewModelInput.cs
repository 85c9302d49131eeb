/*
 * Carries the view id, connection and cancellation token that a close-search ribbon group needs.
 * An empty view id throws ArgumentNullException, while the connection is stored as given, even
 * when it is null.
 */
using System;
using System.Threading;

namespace Welvidex.Opentree.Desktop
{
    class CloseSearchRibbonGroupViewModelInput
    {
        public Guid ViewId { get; }

        public IClusterModel Connection { get; }

        public CancellationToken CancellationToken { get; }

        public CloseSearchRibbonGroupViewModelInput(Guid viewId, IClusterModel connection, CancellationToken cancellationToken)
        {
            if (viewId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(viewId));
            }

            ViewId = viewId;

            Connection = connection;

            CancellationToken = cancellationToken;
        }
    }
}
