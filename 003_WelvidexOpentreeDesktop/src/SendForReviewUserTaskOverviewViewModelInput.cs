namespace Welvidex.Opentree.Desktop
{
    using System;
    using System.Threading;

    using Welvidex.Opentree.Application;

    /// <summary>
    /// Defines the <see cref="SendForReviewUserTaskOverviewViewModelInput" />
    /// </summary>
    internal class SendForReviewUserTaskOverviewViewModelInput
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SendForReviewUserTaskOverviewViewModelInput"/> class.
        /// </summary>
        /// <param name="userTask">The userTask<see cref="UserTaskDto"/></param>
        /// <param name="viewId">The viewId<see cref="Guid"/></param>
        /// <param name="connection">The connection<see cref="IClusterModel"/></param>
        /// <param name="cancellationToken">The cancellationToken<see cref="CancellationToken"/></param>
        public SendForReviewUserTaskOverviewViewModelInput(UserTaskDto userTask, Guid viewId, IClusterModel connection, CancellationToken cancellationToken)
        {
            // An empty Guid would be an invalid key for view-scoped messages, so it is rejected.
            // The exception type raised here is ArgumentNullException, not ArgumentException.
            if (viewId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(viewId));
            }

            this.UserTask = userTask ?? throw new ArgumentNullException(nameof(userTask));
            this.ViewId = viewId;
            this.Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            // The token is stored as given and is not checked. CancellationToken.None is accepted.
            this.CancellationToken = cancellationToken;
        }

        /// <summary>
        /// Gets the UserTask
        /// </summary>
        public UserTaskDto UserTask { get; }

        /// <summary>
        /// Gets the ViewId
        /// </summary>
        public Guid ViewId { get; }

        /// <summary>
        /// Gets the Connection
        /// </summary>
        public IClusterModel Connection { get; }

        /// <summary>
        /// Gets the CancellationToken
        /// </summary>
        public CancellationToken CancellationToken { get; }
    }
}
