/*
 * Input for a task augmentor view model, carrying the task presenter view model it works with; a
 * null presenter throws ArgumentNullException.
 */
namespace Welvidex.Opentree.Desktop
{
	using System;

	public class TaskAugmentorViewModelInput
	{
		public ITaskPresenterViewModel TaskPresenterViewModel { get; }

		public TaskAugmentorViewModelInput(ITaskPresenterViewModel taskPresenterViewModel)
		{
			this.TaskPresenterViewModel = taskPresenterViewModel ?? throw new ArgumentNullException(nameof(taskPresenterViewModel));
		}
	}
}
