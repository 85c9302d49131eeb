/*
 * Input for StartUserTaskUow: the task definition to start, the selected rows, the cluster
 * connection and a cancellation token.
 */
namespace Welvidex.Opentree.Desktop
{
	using System;
	using System.Collections.Generic;
	using System.Threading;

	public class StartUserTaskUowInput
	{
		public Guid TaskDefinitionId { get; }
		public IList<TaskItem> SelectedItems { get; }
		public IClusterModel Connection { get; }
		public CancellationToken CancellationToken { get; }

		public StartUserTaskUowInput(
			Guid taskDefinitionId,
			IList<TaskItem> selectedItems,
			IClusterModel connection,
			CancellationToken cancellationToken)
		{
			// An empty definition id throws ArgumentNullException; unlike
			// GetAvailableTasksUowInput, a null selection is also rejected, which lets
			// StartUserTaskUow query the list without null checks.
			if (taskDefinitionId == Guid.Empty)
			{
				throw new ArgumentNullException(nameof(taskDefinitionId));
			}
			this.TaskDefinitionId = taskDefinitionId;
			this.SelectedItems = selectedItems ?? throw new ArgumentNullException(nameof(selectedItems));
			this.Connection = connection ?? throw new ArgumentNullException(nameof(connection));
			this.CancellationToken = cancellationToken;
		}
	}
}
