/*
 * View model wrapping a task identifier; the identifier is settable but raises no change
 * notification.
 */
namespace Welvidex.Opentree.Desktop
{
	using Desktop.Common;
	using Application;

	internal class IdentifiedTaskNameViewModel : AbstractViewModel
	{
		public ITaskIdentifier TaskIdentifier { get; set; }

		public IdentifiedTaskNameViewModel(ITaskIdentifier taskIdentifier)
		{
			this.TaskIdentifier = taskIdentifier;
		}
	}
}
