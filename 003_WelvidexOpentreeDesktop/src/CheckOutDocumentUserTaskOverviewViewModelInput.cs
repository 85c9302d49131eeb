/*
 * An immutable bundle of what the overview view model needs: the user task snapshot, the view id
 * used in messenger keys, the connection, and a cancellation token.
 */
using System;
using System.Threading;
using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
    internal class CheckOutDocumentUserTaskOverviewViewModelInput
    {
        public UserTaskDto UserTask { get; }
        public Guid ViewId { get; }
        public IClusterModel Connection { get; }
        public CancellationToken CancellationToken { get; }


        public CheckOutDocumentUserTaskOverviewViewModelInput(UserTaskDto userTask, Guid viewId, IClusterModel connection, CancellationToken cancellationToken)
        {
            // An empty view id is rejected and reported as ArgumentNullException; a default
            // cancellation token is accepted.
            if (viewId == Guid.Empty)
                throw new ArgumentNullException(nameof(viewId));

            UserTask = userTask ?? throw new ArgumentNullException(nameof(userTask));
            ViewId = viewId;
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }
}
