using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;

using System;
using System.Collections.ObjectModel;
using System.Threading;
using System.Windows.Input;
using System.Threading.Tasks;
using System.Windows.Threading;


namespace Welvidex.Opentree.Desktop
{
	using ICommand = System.Windows.Input.ICommand;

	/// <summary>
	/// Resolved by this key, so the key string must match the identifier of the action it serves.
	/// </summary>
	[IocType(Key = "ReportCheckinIssuesActionIdentifier")]
	internal class ReportCheckinIssuesOverviewActionViewModel : AbstractViewModel, IReportCheckinIssuesOverviewActionViewModel
	{
		private readonly IReportCheckinIssuesOverviewActionViewModelAggregateService _ioc;
		private readonly OverviewActionViewModelInput _input;

		public ActionInformation ActionInformation => _input.ActionInformation;

		public ActionTaskItem ActionTaskItem => _input.ActionTaskItem;

		public ICommand Next { get; }

		public ObservableCollection<object> Issues { get; } = new ObservableCollection<object>();

		public ReportCheckinIssuesOverviewActionViewModel(IReportCheckinIssuesOverviewActionViewModelAggregateService ioc, OverviewActionViewModelInput input)
		{
			_ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
			_input = input ?? throw new ArgumentNullException(nameof(input));

			// Next can be executed only while no operation is running, which stops a second post
			// during the first.
			Next = new RelayCommand(
				async o => await OnNext(),
				o => false == IsBusy
			);
		}

		/// <summary>
		/// Loads the issues to show. The busy state is cleared in the finally block, even when
		/// loading fails or is cancelled.
		/// </summary>
		public async Task Initialise()
		{
			OperationStarted();
			try
			{
				var getActionResponse = await _ioc.ReportCheckinIssuesActionGetUow.Invoke(
					new ReportCheckinIssuesActionGetUowInput(ActionInformation, _input.ActionTaskItem, _input.Connection, _input.CancellationToken)).Run();

				// The collection is bound to the view, so it is refilled on the dispatcher thread.
				// Clearing first means a repeated call replaces the issues instead of appending to
				// them.
				await _dispatcherProvider.InvokeAsync(
					() =>
					{
						Issues.Clear();
						foreach (var issue in getActionResponse.Issues) Issues.Add(issue);
					},
					DispatcherPriority.Normal, _input.CancellationToken);
			}
			finally
			{
				OperationEnded();
			}
		}

		/// <summary>
		/// Confirms the report for the single task item this view model was created with.
		/// </summary>
		public async Task OnNext()
		{
			OperationStarted();
			try
			{
				await _ioc.ReportCheckinIssuesActionPostUow.Invoke(
					new ReportCheckinIssuesActionPostUowInput(ActionInformation, _input.ActionTaskItem,
					_input.Connection, _input.CancellationToken)).Run();
			}
			finally
			{
				OperationEnded();
			}
		}
	}
}
