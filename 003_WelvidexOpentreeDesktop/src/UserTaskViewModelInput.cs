/*
 * Immutable input for a single user task view model: the user task, the view it belongs to, the
 * cluster connection and a cancellation token.
 */
namespace Welvidex.Opentree.Desktop
{
	using System;
	using System.Threading;
	using Application;

	/// <summary>
	/// A user task item.
	/// </summary>
	internal class UserTaskViewModelInput
	{
		public UserTaskDto UserTask { get; }
		public Guid ViewId { get; }
		public IClusterModel Connection { get; }
		public CancellationToken CancellationToken { get; }

		public UserTaskViewModelInput(
			UserTaskDto userTask,
			Guid viewId,
			IClusterModel connection,
			CancellationToken cancellationToken)
		{
			// An empty view id throws ArgumentNullException, as does a null user task or
			// connection.
			if (viewId == Guid.Empty)
			{
				throw new ArgumentNullException(nameof(viewId));
			}
			this.UserTask = userTask ?? throw new ArgumentNullException(nameof(userTask));
			this.ViewId = viewId;
			this.Connection = connection ?? throw new ArgumentNullException(nameof(connection));
			this.CancellationToken = cancellationToken;
		}
	}
}
