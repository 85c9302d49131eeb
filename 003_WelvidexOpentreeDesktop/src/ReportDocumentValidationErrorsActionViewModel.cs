/*
 * Shows the validation errors for a document task and then posts the action when the user moves
 * on. Initialise fetches the errors for the first item through the get unit of work and appends
 * them to Errors on the dispatcher. The Next command posts through the post unit of work. Both
 * steps are bracketed by OperationStarted and OperationEnded and have no catch, so exceptions
 * reach the caller after the end call. It is marked as the final action.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    [IocType(Key = "ReportDocumentValidationErrorsActionIdentifier")]
    internal class ReportDocumentValidationErrorsActionViewModel : AbstractViewModel, IReportDocumentValidationErrorsActionViewModel
    {
        private readonly IReportDocumentValidationErrorsActionViewModelAggregateService _ioc;
        private readonly ActionViewModelInput _input;

        public bool AllowAutoselect => true;

        public bool SupportsMultiple => false;

        public ActionInformation ActionInformation => _input.ActionInformation;

        public System.Collections.Generic.IList<ActionTaskItem> Items => _input.Items;

        public bool IsFinalAction => true;

        public ICommand Back { get; }

        public ICommand Next { get; }

        /// <summary>
        /// Holds the response's errors as plain objects. Initialise appends to this collection
        /// without clearing it first.
        /// </summary>
        public ObservableCollection<object> Errors { get; } = new ObservableCollection<object>();

        public ReportDocumentValidationErrorsActionViewModel(IReportDocumentValidationErrorsActionViewModelAggregateService ioc, ActionViewModelInput input)
        {
            _ioc   = ioc   ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));

            // Next runs NextImpl and reports itself unavailable while IsBusy is true. Back is
            // never assigned.
            Next = new RelayCommand(async _ => await NextImpl(), _ => !IsBusy);
        }

        public async Task Initialise()
        {
            OperationStarted();
            try
            {
                // Only the first item is used. An empty Items list makes First throw
                // InvalidOperationException, which propagates.
                var response = await _ioc.ReportDocumentValidationErrorsActionGetUow.Invoke(new ReportDocumentValidationErrorsActionGetUowInput(
                        ActionInformation,
                        Items.First(),
                        _input.Connection,
                        _input.CancellationToken))
                    .Run();

                // The collection is changed through the dispatcher at normal priority, and the
                // input token can cancel the queued work.
                await _dispatcherProvider.InvokeAsync(
                    () =>
                    {
                        foreach (var error in response.Errors)
                        {
                            Errors.Add(error);
                        }

                    },
                    System.Windows.Threading.DispatcherPriority.Normal, _input.CancellationToken);
            }
            finally
            {
                OperationEnded();
            }
        }

        /// <summary>
        /// Posts for the same first item that Initialise used, with the end call in finally.
        /// </summary>
        private async Task NextImpl()
        {
            OperationStarted();
            try
            {
                await _ioc.ReportDocumentValidationErrorsActionPostUow
                    .Invoke(new ReportDocumentValidationErrorsActionPostUowInput(
                        ActionInformation,
                        _input.Items.First(),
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
