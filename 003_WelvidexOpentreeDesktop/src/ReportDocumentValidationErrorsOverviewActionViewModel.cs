/*
 * Overview view model registered under the report-folder-validation-errors key. It only exposes
 * the action information and task item from its input. Initialise and OnNext finish immediately
 * without any service calls.
 */
using System;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    [IocType(Key = "ReportFolderValidationErrorsActionIdentifier")]
    internal class ReportDocumentValidationErrorsOverviewActionViewModel : AbstractViewModel, IReportDocumentValidationErrorsOverviewActionViewModel
    {
        private readonly OverviewActionViewModelInput _input;

        public ActionInformation ActionInformation => _input.ActionInformation;

        public ActionTaskItem ActionTaskItem => _input.ActionTaskItem;

        /// <summary>
        /// Needs only the input; a null input is rejected.
        /// </summary>
        public ReportDocumentValidationErrorsOverviewActionViewModel(OverviewActionViewModelInput input)
        {
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public Task Initialise()
        {
            return Task.CompletedTask;
        }

        public Task OnNext()
        {
            return Task.CompletedTask;
        }
    }
}
