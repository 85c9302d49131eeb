using System;
using System.Threading;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Encapsulated the variable input requirements for a manage team view model.
    /// </summary>
    public class ManageTeamViewModelInput
    {
        /// <summary>
        /// Gets the ViewId that identifies the view for which the request is being made.
        /// </summary>
        public Guid ViewId { get; }

        /// <summary>
        /// Gets the view model with information about the current team that should be displayed.
        /// </summary>
        public ITeamViewModel TeamModel { get; }

        /// <summary>
        /// Gets the IClusterModel to identity the current connection.
        /// </summary>
        public IClusterModel Connection { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ManageTeamViewModelInput"/> class.
        /// <param name="viewId">The unique ViewId that identifies the view for which the request is being made.</param>
        /// <param name="teamModel">ViewModel with information about the current team that should be displayed.</param>
        /// <param name="connection">The IClusterModel to identity the current connection.</param>
        /// <param name="cancellationToken">A token that signals when other components should cancel their operation.</param>
        /// </summary>
        public ManageTeamViewModelInput(Guid viewId, ITeamViewModel teamModel, IClusterModel connection, CancellationToken cancellationToken)
        {
            // An empty Guid is rejected the same way as a missing argument, so every input carries
            // a real view id.
            if (viewId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(viewId));
            }
            ViewId = viewId;
            TeamModel = teamModel ?? throw new ArgumentNullException(nameof(teamModel));
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            // The token is stored without a check. A default token just never signals
            // cancellation.
            CancellationToken = cancellationToken;
        }

        /// <summary>
        /// Gets a CancellationToken that can be used to signal when other components should cancel their operation.
        /// </summary>
        public CancellationToken CancellationToken { get; }
    }
}
