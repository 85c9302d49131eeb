/*
 * Immutable input bundles for an action view model: ActionViewModelInput carries the action's
 * ActionInformation, the task items it acts on, the cluster connection and a cancellation token,
 * and ActionInformation identifies the view, user task and action and records the action type and
 * whether it can be cancelled. Both constructors reject missing references up front, so consumers
 * can read each reference property without null checks.
 */
namespace Welvidex.Opentree.Desktop
{
	using System;
	using System.Collections.Generic;
	using System.Threading;
	using Application;

	/// <summary>
	/// View view models
	/// </summary>
	public class ActionViewModelInput
	{
		public ActionInformation ActionInformation { get; }
		public IList<ActionTaskItem> Items { get; }
		public IClusterModel Connection { get; }
		/// <summary>
		/// A default token is accepted; being a struct, it is never checked.
		/// </summary>
		public CancellationToken CancellationToken { get; }
		
		public ActionViewModelInput(
			ActionInformation actionInformation,
			IList<ActionTaskItem> items,
			IClusterModel connection,
			CancellationToken cancellationToken)
		{
			this.ActionInformation = actionInformation ?? throw new ArgumentNullException(nameof(actionInformation));
			this.Items = items ?? throw new ArgumentNullException(nameof(items));
			this.Connection = connection ?? throw new ArgumentNullException(nameof(connection));
			this.CancellationToken = cancellationToken;
		}
	}

	/// <summary>
	/// Action information for properties.
	/// </summary>
	public class ActionInformation
	{
		public Guid ViewId { get; }
		public Guid UserTaskId { get; }
		public IActionIdentifier ActionIdentifier { get; }
		public ActionTypeDto ActionType { get; }
		public bool CanCancel { get; }

		public ActionInformation(
			Guid viewId,
			Guid userTaskId,
			IActionIdentifier actionIdentifier,
			ActionTypeDto actionType,
			bool canCancel)
		{
			// An empty view id throws ArgumentNullException rather than ArgumentException;
			// UserTaskId gets no such check, so Guid.Empty is accepted there.
			if (viewId == Guid.Empty)
			{
				throw new ArgumentNullException(nameof(viewId));
			}
			this.ViewId = viewId;
			this.UserTaskId = userTaskId;
			this.ActionIdentifier = actionIdentifier ?? throw new ArgumentNullException(nameof(actionIdentifier));
			this.ActionIdentifier = actionIdentifier;
			this.ActionType = actionType;
			this.CanCancel = canCancel;
		}
	}
}
