using System;
using System.Threading;
using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
  class CreateDocumentUserTaskOverviewViewModelInput
  {
    /// <summary>Gets the user task that contains the required information.</summary>
    /// <value>The user task that contains the required information.</value>
    public UserTaskDto UserTask { get; }

    /// <summary>Gets the identifier of the view representing the overview.</summary>
    /// <value>
    /// The view identifier.
    /// </value>
    public Guid ViewId { get; }

    /// <summary>Gets the connection to determine which endpoint the actions will take place on.</summary>
    /// <value>
    /// The connection to determine which endpoint the actions will take place on.
    /// </value>
    public IClusterModel Connection { get; }

    /// <summary>Gets the cancellation token.</summary>
    /// <value>
    /// The cancellation token.
    /// </value>
    public CancellationToken CancellationToken { get; }

    /// <summary>Initializes a new instance of the <see cref="CreateDocumentUserTaskOverviewViewModelInput" /> class.</summary>
    /// <param name="userTask">The user task.</param>
    /// <param name="viewId">The view identifier.</param>
    /// <param name="connection">The connection.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="viewId" /> cannot be <see cref="Guid.Empty" />.
    /// </exception>
    public CreateDocumentUserTaskOverviewViewModelInput(UserTaskDto userTask, Guid viewId, IClusterModel connection, CancellationToken cancellationToken)
    {
      // An empty view id throws ArgumentNullException rather than ArgumentException, so catch that
      // type when handling it.
      if (viewId == Guid.Empty) throw new ArgumentNullException(nameof(viewId));

      UserTask = userTask ?? throw new ArgumentNullException(nameof(userTask));
      ViewId = viewId;
      Connection = connection ?? throw new ArgumentNullException(nameof(connection));
      // The token is stored as is; a default token is accepted and never cancels.
      CancellationToken = cancellationToken;
    }
  }
}
