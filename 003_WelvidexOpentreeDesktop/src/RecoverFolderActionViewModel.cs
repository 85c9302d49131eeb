/*
 * Presents the recover folder action step by exposing ActionInformation and ActionTaskItem from
 * its input, which the constructor requires; Initialise and OnNext both finish at once with
 * completed tasks and fetch or post nothing.
 */
using System;
using Autofac.Extras.Bootstrap;
using System.Threading.Tasks;
using Welvidex.Opentree.Core;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    [IocType(Key = "RecoverFolderActionIdentifier")]
    internal class RecoverFolderActionViewModel : AbstractViewModel, IRecoverFolderActionViewModel
    {
        private readonly OverviewActionViewModelInput _input;
        public ActionInformation ActionInformation => this._input.ActionInformation;
        public ActionTaskItem ActionTaskItem => this._input.ActionTaskItem;

        public RecoverFolderActionViewModel(OverviewActionViewModelInput input)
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
