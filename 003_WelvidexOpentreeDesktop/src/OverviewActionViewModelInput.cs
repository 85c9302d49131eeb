/*
 * Immutable input for an overview action view model such as DefaultOverviewActionViewModel,
 * holding one ActionTaskItem rather than the list in ActionViewModelInput, plus the action
 * information, cluster connection and cancellation token.
 */
namespace Welvidex.Opentree.Desktop
{
	using System;
	using System.Threading;
	using Application;

	/// <summary>
	/// View view models
	/// </summary>
	public class OverviewActionViewModelInput
	{
		public ActionInformation ActionInformation { get; }
		public ActionTaskItem ActionTaskItem { get; }
		public IClusterModel Connection { get; }
		public CancellationToken CancellationToken { get; }
		
		public OverviewActionViewModelInput(
			ActionInformation actionInformation,
			ActionTaskItem actionTaskItem,
			IClusterModel connection,
			CancellationToken cancellationToken)
		{

			// Each reference argument is required; a null throws ArgumentNullException naming it.
			this.ActionInformation = actionInformation ?? throw new ArgumentNullException(nameof(actionInformation));
			this.ActionTaskItem = actionTaskItem ?? throw new ArgumentNullException(nameof(actionTaskItem));
			this.Connection = connection ?? throw new ArgumentNullException(nameof(connection));
			this.CancellationToken = cancellationToken;
		}
	}
}
