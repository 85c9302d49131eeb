/*
 * Lists the working-copy issues for one task item and posts the action when the user proceeds.
 * Initialise fetches the issues through the get unit of work and replaces the contents of Issues
 * on the dispatcher. The Next command, and a direct OnNext call, post through the post unit of
 * work. Both calls are bracketed by OperationStarted and OperationEnded in finally and have no
 * catch, so failures propagate.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    [IocType(Key = "ReportGetWorkingCopyIssuesActionIdentifier")]
    internal class ReportGetWorkingCopyIssuesOverviewActionViewModel : AbstractViewModel, IReportGetWorkingCopyIssuesOverviewActionViewModel
    {
        private readonly IReportGetWorkingCopyIssuesOverviewActionViewModelAggregateService _ioc;
        private readonly OverviewActionViewModelInput _input;

        public ActionInformation ActionInformation => _input.ActionInformation;

        public ActionTaskItem ActionTaskItem => _input.ActionTaskItem;

        public ICommand Next { get; }

        /// <summary>
        /// Holds the response's issues as plain objects. Each Initialise replaces the whole list.
        /// </summary>
        public ObservableCollection<object> Issues { get; } = new ObservableCollection<object>();

        public ReportGetWorkingCopyIssuesOverviewActionViewModel(IReportGetWorkingCopyIssuesOverviewActionViewModelAggregateService ioc, OverviewActionViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));

            // Next runs OnNext and is disabled while IsBusy is true.
            Next = new RelayCommand(async _ => await OnNext(), _ => !IsBusy);
        }

        public async Task Initialise()
        {
            OperationStarted();
            try
            {
				// Uses the single task item from the input with the connection and input token.
				var getActionResponse = await _ioc.ReportGetWorkingCopyIssuesActionGetUow.Invoke(new ReportGetWorkingCopyIssuesActionGetUowInput(
						ActionInformation,
						_input.ActionTaskItem,
						_input.Connection,
						_input.CancellationToken))
					.Run();

				await _dispatcherProvider.InvokeAsync(
                    () =>
                    {
                        // Clearing first means a repeated Initialise shows only the latest issues,
                        // not a doubled list.
                        Issues.Clear();
                        foreach (var issue in getActionResponse.Issues)
                        {
                            Issues.Add(issue);
                        }
                    },
                    System.Windows.Threading.DispatcherPriority.Normal,
                    _input.CancellationToken);
            }
            finally
            {
                OperationEnded();
            }
        }

        public async Task OnNext()
        {
            OperationStarted();
            try
            {
                // Posts for the same item whose issues were listed.
                await _ioc.ReportGetWorkingCopyIssuesActionPostUow.Invoke(new ReportGetWorkingCopyIssuesActionPostUowInput(
                        ActionInformation,
                        _input.ActionTaskItem,
                        _input.Connection,
                        _input.CancellationToken))
                    .Run();
            }
            finally
            {
                OperationEnded();
            }
        }
    }
}
