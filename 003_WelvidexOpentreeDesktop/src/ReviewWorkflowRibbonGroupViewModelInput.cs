/*
 * Carries the view id, cluster connection and cancellation token for the review workflow ribbon
 * group. An empty view id is rejected with ArgumentNullException, while the connection and the
 * token are stored as passed, without any check.
 */
using System;

namespace Welvidex.Opentree.Desktop
{
    internal class ReviewWorkflowRibbonGroupViewModelInput
    {
        public Guid ViewId { get; }
        public IClusterModel Connection { get; }
        public System.Threading.CancellationToken CancellationToken { get; }

        public ReviewWorkflowRibbonGroupViewModelInput(Guid viewId, IClusterModel connection, System.Threading.CancellationToken cancellationToken)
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
