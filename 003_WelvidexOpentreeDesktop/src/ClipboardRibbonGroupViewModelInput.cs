/*
 * Carries a view id, connection and cancellation token into a clipboard ribbon group, checked once
 * at construction.
 */
using System;
using System.Threading;

namespace Welvidex.Opentree.Desktop
{
    internal class ClipboardRibbonGroupViewModelInput
    {
        public Guid ViewId { get; }
        public IClusterModel Connection { get; }
        public CancellationToken CancellationToken { get; }

        public ClipboardRibbonGroupViewModelInput(
            Guid viewId,
            IClusterModel connection,
            CancellationToken cancellationToken)
        {
            // The empty Guid is refused, so every instance holds a non-default view id; the token
            // may be default.
            if (viewId == default)
            {
                throw new ArgumentNullException(nameof(viewId));
            }
            ViewId = viewId;
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }
}
