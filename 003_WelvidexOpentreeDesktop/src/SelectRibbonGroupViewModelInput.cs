/*
 * Carries the view id, connection and cancellation token for the select group, whose grid messages
 * are sent with ViewId. Construction throws on an empty view id or a null connection; the token is
 * kept as given.
 */
namespace Welvidex.Opentree.Desktop
{
    using System;
    using System.Threading;
    using Welvidex.Opentree;

    internal class SelectRibbonGroupViewModelInput
    {
        public Guid ViewId { get; }

        public IClusterModel Connection { get; }

        public CancellationToken CancellationToken { get; }

        public SelectRibbonGroupViewModelInput(Guid viewId, IClusterModel connection, CancellationToken cancellationToken)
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
