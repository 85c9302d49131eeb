using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;

using System;
using System.Windows.Input;
using System.Threading.Tasks;


namespace Welvidex.Opentree.Desktop
{
	using ICommand = System.Windows.Input.ICommand;

	/// <summary>
	/// Resolved by this key. The view model has no state to load, so Next is its only action.
	/// </summary>
	[IocType(Key = "StartCheckinActionIdentifier")]
	internal class StartCheckinOverviewActionViewModel : AbstractViewModel, IStartCheckinOverviewActionViewModel
	{
		private readonly IStartCheckinOverviewActionViewModelAggregateService _ioc;
		private readonly OverviewActionViewModelInput _input;

		public ActionInformation ActionInformation => _input.ActionInformation;

		public ActionTaskItem ActionTaskItem => _input.ActionTaskItem;

		public ICommand Next { get; }

		public StartCheckinOverviewActionViewModel(IStartCheckinOverviewActionViewModelAggregateService ioc, OverviewActionViewModelInput input)
		{
			_ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
			_input = input ?? throw new ArgumentNullException(nameof(input));

			Next = new RelayCommand(
				async o => await OnNext(),
				o => false == IsBusy
			);
		}

		/// <summary>
		/// Nothing to fetch before showing the view, so this completes immediately.
		/// </summary>
		public Task Initialise()
		{
			return Task.CompletedTask;
		}

		public async Task OnNext()
		{
			OperationStarted();
			try
			{
				// Wraps the one current task item in a one-element array, because the post expects
				// a list of items.
				await _ioc.PostStartCheckinActionUow.Invoke(
					new PostStartCheckinActionUowInput(ActionInformation, new[] { (_input.ActionTaskItem.InstanceId, _input.ActionTaskItem.ChildId, _input.ActionTaskItem.ChildTaskId) }, _input.Connection, _input.CancellationToken)).Run();
			}
			finally
			{
				OperationEnded();
			}
		}
	}
}
