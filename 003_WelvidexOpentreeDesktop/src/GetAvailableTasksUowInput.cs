/*
 * Input for GetAvailableTasksUow: the view id, the selected rows, the cluster connection and a
 * cancellation token.
 */
namespace Welvidex.Opentree.Desktop
{
	using System;
	using System.Collections.Generic;
	using System.Threading;

	/// <summary>
	/// Input for getting available tasks for the supplied rows
	/// </summary>
	public class GetAvailableTasksUowInput
	{
		public Guid ViewId { get; }
		public IClusterModel Connection { get; }
		public CancellationToken CancellationToken { get; }
		public IList<TaskItem> SelectedItems { get; }

		public GetAvailableTasksUowInput(
			Guid viewId,
			IList<TaskItem> selectedItems,
			IClusterModel connection,
			CancellationToken cancellationToken)
		{
			// An empty view id throws ArgumentNullException; SelectedItems is stored without a
			// null check, and GetAvailableTasksUow then sends null lists.
			if (viewId == Guid.Empty)
			{
				throw new ArgumentNullException(nameof(viewId));
			}
		
			this.ViewId = viewId;
			this.SelectedItems = selectedItems;
			this.Connection = connection ?? throw new ArgumentNullException(nameof(connection));
			this.CancellationToken = cancellationToken;
		}
	}
}
