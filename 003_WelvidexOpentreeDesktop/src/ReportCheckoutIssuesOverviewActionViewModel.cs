/*
 * Shows the checkout issues reported for one task item and posts the step back when the user moves
 * on. Initialise fetches the issues through the get unit of work and replaces the contents of
 * Issues on the dispatcher. The Next command calls OnNext, which posts through the post unit of
 * work. Both server calls run inside an OperationStarted and OperationEnded pair, and Next
 * executes only while the view model is not busy.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using System;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    [IocType(Key = "ReportCheckoutIssuesActionIdentifier")]
    internal class ReportCheckoutIssuesOverviewActionViewModel
        : AbstractViewModel
        , IReportCheckoutIssuesOverviewActionViewModel
    {
        private readonly IReportCheckoutIssuesOverviewActionViewModelAggregateService _ioc;
        private readonly OverviewActionViewModelInput _input;

        public ActionInformation ActionInformation => this._input.ActionInformation;
        
        public ActionTaskItem ActionTaskItem => this._input.ActionTaskItem;

        /// <summary>
        /// The collection is created once and never replaced; only its contents change, in
        /// Initialise.
        /// </summary>
        public ObservableCollection<object> Issues { get; } = new ObservableCollection<object>();

        public ICommand Next { get; }

        public ReportCheckoutIssuesOverviewActionViewModel(
            IReportCheckoutIssuesOverviewActionViewModelAggregateService ioc,
            OverviewActionViewModelInput input)
        {
            this._ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            this._input = input ?? throw new ArgumentNullException(nameof(input));

            this.Next = new RelayCommand(
                async o =>
                {
                    await this.OnNext();
                },
                o => !this.IsBusy);
        }

        public async Task Initialise()
        {
            this.OperationStarted();
            try
            {
                var getActionResponse = await this._ioc.ReportCheckoutIssuesActionGetUow(new ReportCheckoutIssuesActionGetUowInput(
                    this.ActionInformation,
                    this._input.ActionTaskItem,
                    this._input.Connection,
                    this._input.CancellationToken)).Run();

                // The collection is changed on the UI dispatcher because a WPF-bound
                // ObservableCollection must be modified on its owning thread; the token can cancel
                // the queued update.
                await this._dispatcherProvider.InvokeAsync(
                    () =>
                    {
                        // Clearing first makes a repeat Initialise replace the list rather than
                        // extend it: two issues loaded twice leave two entries, not four.
                        this.Issues.Clear();
                        foreach (var item in getActionResponse.Issues)
                            this.Issues.Add(item);
                    },
                    System.Windows.Threading.DispatcherPriority.Normal,
                    this._input.CancellationToken);
            }
            finally
            {
                this.OperationEnded();
            }

        }

        /// <summary>
        /// Exceptions from the post propagate to the caller once the finally block has ended the
        /// busy period.
        /// </summary>
        public async Task OnNext()
        {
            this.OperationStarted();
            try
            {
                await this._ioc.ReportCheckoutIssuesActionPostUow(new ReportCheckoutIssuesActionPostUowInput(
                    this.ActionInformation,
                    this._input.ActionTaskItem,
                    this._input.Connection,
                    this._input.CancellationToken)).Run();
            }
            finally
            {
                this.OperationEnded();
            }
        }
    }
}
