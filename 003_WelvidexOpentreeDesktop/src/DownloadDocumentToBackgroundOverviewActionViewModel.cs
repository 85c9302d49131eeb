/*
 * Exposes the action information and task item carried by its OverviewActionViewModelInput for the
 * action registered under the key on the class, and finishes both its Initialise and OnNext steps
 * at once without calling any service.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Welvidex.Opentree.Desktop
{
    [IocType(Key = "DownloadDocumentToBackgroundActionIdentifier")]
    internal class DownloadDocumentToBackgroundOverviewActionViewModel
        : AbstractViewModel
        , IDownloadDocumentToBackgroundOverviewActionViewModel
    {
        private readonly OverviewActionViewModelInput _input;

        public ActionInformation ActionInformation => this._input.ActionInformation;

        public ActionTaskItem ActionTaskItem => this._input.ActionTaskItem;

        public DownloadDocumentToBackgroundOverviewActionViewModel(
            OverviewActionViewModelInput input)
        {
            // Rejecting a null input here lets both pass-through properties read _input without
            // checks of their own.
            this._input = input ?? throw new ArgumentNullException(nameof(input));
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
