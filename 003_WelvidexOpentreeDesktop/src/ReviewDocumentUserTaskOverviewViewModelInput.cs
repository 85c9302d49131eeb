/*
 * Holds the inputs for a review-document user task overview: the task, a view id, the connection
 * and a cancellation token.
 */
using Welvidex.Opentree.Application;
using System;
using System.Threading;

namespace Welvidex.Opentree.Desktop
{
    class ReviewDocumentUserTaskOverviewViewModelInput
    {
        public UserTaskDto UserTask { get; }
        public Guid ViewId { get; }
        public IClusterModel Connection { get; }
        public CancellationToken CancellationToken { get; }

        public ReviewDocumentUserTaskOverviewViewModelInput(UserTaskDto userTask, Guid viewId, IClusterModel connection, CancellationToken cancellationToken)
        {
            // An empty Guid is rejected just like a null reference, so every input carries a real
            // view id.
            if (viewId == Guid.Empty) throw new ArgumentNullException(nameof(viewId));
            UserTask = userTask ?? throw new ArgumentNullException(nameof(userTask));
            ViewId = viewId;
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }
}
