/*
 * Carries the view id, connection and cancellation token for a set-membership ribbon group. An
 * empty view id and a null connection both throw ArgumentNullException, and the token is stored as
 * given.
 */
using System;
using System.Threading;

namespace Welvidex.Opentree.Desktop
{
    class SetMembershipRibbonGroupViewModelInput
    {
        public Guid ViewId { get; }
        public IClusterModel Connection { get; }
        public CancellationToken CancellationToken { get; }

        public SetMembershipRibbonGroupViewModelInput(Guid viewId, IClusterModel connection, CancellationToken cancellationToken)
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
