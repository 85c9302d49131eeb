/*
 * View model for the purge folder action step that only exposes the action information and task
 * item taken from its required input; Initialise and OnNext return completed tasks, so the step
 * does no work of its own.
 */
using System;
using Autofac.Extras.Bootstrap;
using System.Threading.Tasks;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    [IocType(Key = "PurgeFolderActionIdentifier")]
    internal class PurgeFolderActionViewModel : AbstractViewModel, IPurgeFolderActionViewModel
    {
        private readonly OverviewActionViewModelInput _input;
        public ActionInformation ActionInformation => this._input.ActionInformation;
        public ActionTaskItem ActionTaskItem => this._input.ActionTaskItem;

        public PurgeFolderActionViewModel(OverviewActionViewModelInput input)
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
