/*
 * Overview view model for the report-validation-errors action: it wraps an
 * OverviewActionViewModelInput, exposes its action information and task item, and does no work in
 * Initialise or OnNext.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Shares its key string with ReportValidationErrorsActionViewModel; the two classes differ in
    /// the interface they implement.
    /// </summary>
    [IocType(Key = "ReportFolderValidationErrorsActionIdentifier")]
    internal sealed class ReportValidationErrorsOverviewActionViewModel
        : AbstractViewModel, IReportValidationErrorsOverviewActionViewModel
    {
        private readonly OverviewActionViewModelInput _input;

        public ReportValidationErrorsOverviewActionViewModel(OverviewActionViewModelInput input)
        {
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public Task Initialise()
        {
            return Task.CompletedTask;
        }

        public ActionInformation ActionInformation => _input.ActionInformation;

        public ActionTaskItem ActionTaskItem => _input.ActionTaskItem;

        public Task OnNext()
        {
            return Task.CompletedTask;
        }
    }
}
