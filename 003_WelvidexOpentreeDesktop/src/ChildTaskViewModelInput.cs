/*
 * Immutable pair of a child task and its overview action, used to build ChildTaskViewModel; a null
 * for either throws ArgumentNullException.
 */
namespace Welvidex.Opentree.Desktop
{
	using System;
	using Application;

	public class ChildTaskViewModelInput
	{
		public ChildTaskDto ChildTask { get; }
		public IOverviewActionViewModel Action { get; }

		public ChildTaskViewModelInput(
			ChildTaskDto childTask,
			IOverviewActionViewModel action)
		{
			this.ChildTask = childTask ?? throw new ArgumentNullException(nameof(childTask));
			this.Action = action ?? throw new ArgumentNullException(nameof(action));
		}
	}
}
