/*
 * Carries the view id, connection and cancellation token for the search group, which tags its show
 * and hide messages with ViewId. An empty view id or a null connection throws; the token is stored
 * as given.
 */
namespace Welvidex.Opentree.Desktop
{
    using System;
    using System.Threading;
    using Welvidex.Opentree;

    internal class SearchRibbonGroupViewModelInput
    {
        public Guid ViewId { get; }

        public IClusterModel Connection { get; }

        public CancellationToken CancellationToken { get; }

        public SearchRibbonGroupViewModelInput(Guid viewId, IClusterModel connection, CancellationToken cancellationToken)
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
