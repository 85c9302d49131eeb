/*
 * View model for the validate recover folder action step: the constructor requires an input,
 * ActionInformation and ActionTaskItem are read straight from it, and Initialise and OnNext each
 * return an already completed task, so nothing is loaded or sent here.
 */
using System;
using Autofac.Extras.Bootstrap;
using System.Threading.Tasks;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    [IocType(Key = "ValidateRecoverFolderActionIdentifier")]
    internal class ValidateRecoverFolderActionViewModel : AbstractViewModel, IValidateRecoverFolderActionViewModel
    {
        private readonly OverviewActionViewModelInput _input;
        public ActionInformation ActionInformation => this._input.ActionInformation;
        public ActionTaskItem ActionTaskItem => this._input.ActionTaskItem;

        public ValidateRecoverFolderActionViewModel(OverviewActionViewModelInput input)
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
