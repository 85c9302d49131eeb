/*
 * Input for a task presenter view model: the task identity, its user tasks, the view id, the
 * cluster connection and a cancellation token.
 */
namespace Welvidex.Opentree.Desktop
{
	using System;
	using System.Collections.Generic;
	using System.Threading;
	using Application;

	public class TaskPresenterViewModelInput
	{
		public TaskIdentityDto TaskIdentity { get; }
		public IList<UserTaskDto> UserTasks { get; }
		public Guid ViewId { get; }
		public IClusterModel Connection { get; }
		public CancellationToken CancellationToken { get; }

		public TaskPresenterViewModelInput(
			TaskIdentityDto taskIdentity,
			IList<UserTaskDto> userTasks,
			Guid viewId,
			IClusterModel connection,
			CancellationToken cancellationToken)
		{
			// Only the view id and connection are validated; TaskIdentity and UserTasks may be
			// null, so consumers have to handle that.
			if (viewId == Guid.Empty)
			{
				throw new ArgumentNullException(nameof(viewId));
			}
			this.TaskIdentity = taskIdentity;
			this.UserTasks = userTasks;
			this.ViewId = viewId;
			this.Connection = connection ?? throw new ArgumentNullException(nameof(connection));
			this.CancellationToken = cancellationToken;
		}
	}
}
