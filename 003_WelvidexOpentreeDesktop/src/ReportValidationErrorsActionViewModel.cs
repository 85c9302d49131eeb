/*
 * Action view model for the final report-validation-errors step. Initialise loads the errors
 * through the get unit of work for the first item and copies them into Errors on the dispatcher.
 * The Next command posts the action through the post unit of work and can only run while IsBusy is
 * false. Both paths wrap their work in OperationStarted and OperationEnded.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;

using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.WebApi;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    [IocType(Key = "ReportFolderValidationErrorsActionIdentifier")]
    internal sealed class ReportValidationErrorsActionViewModel
        : AbstractViewModel, IReportValidationErrorsActionViewModel
    {
        private readonly IReportValidationErrorsActionViewModelAggregateService _ioc;
        private readonly ActionViewModelInput _input;

        /// <summary>
        /// Items are added through the dispatcher so the bound collection changes on the UI thread;
        /// Initialise only appends to it, so a second call adds the errors again.
        /// </summary>
        public ObservableCollection<object> Errors { get; } = new ObservableCollection<object>();

        public ReportValidationErrorsActionViewModel(IReportValidationErrorsActionViewModelAggregateService ioc, ActionViewModelInput input)
        {
            Next = new RelayCommand(async (o) => await NextImpl(), (o) => !IsBusy);
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public async Task Initialise()
        {
            OperationStarted();
            try
            {
                // Only the first item is sent; an empty Items list makes First throw before any
                // request is made.
                var response = await _ioc.ReportValidationErrorsActionGetUow(new ReportValidationErrorsActionGetUowInput(ActionInformation, Items.First(), _input.Connection, _input.CancellationToken)).Run();

                await _dispatcherProvider.InvokeAsync(() =>
                {
                    foreach(var error in response.Errors)
                    {
                        Errors.Add(error);
                    }
                }, System.Windows.Threading.DispatcherPriority.Normal, _input.CancellationToken);
            }
            finally
            {
                // The finally keeps OperationEnded paired with OperationStarted even when the
                // request or the dispatch fails.
                OperationEnded();
            }
        }

        public bool AllowAutoselect => true;

        public bool SupportsMultiple => false;

        public ActionInformation ActionInformation => _input.ActionInformation;

        public System.Collections.Generic.IList<ActionTaskItem> Items => _input.Items;

        public bool IsFinalAction { get => true; }

        public ICommand Back { get; }
        public ICommand Next { get; }

        private async Task NextImpl()
        {
            OperationStarted();
            try
            {
                await _ioc.ReportValidationErrorsActionPostUow(new ReportValidationErrorsActionPostUowInput(ActionInformation, Items.First(), _input.Connection, _input.CancellationToken)).Run();
            }
            catch (WebApiFaultException<Welvidex.Opentree.Application.FolderNameInUseFault>)
            {
                // Only a FolderNameInUseFault is caught and logged as a warning; any other failure
                // propagates out of NextImpl.
                Serilog.Log.Warning($"{this}: folder name in use");
            }
            finally
            {
                OperationEnded();
            }
        }
    }
}
