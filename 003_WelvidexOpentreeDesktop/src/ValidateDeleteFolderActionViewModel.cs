/*
 * Overview view model for the validate-delete-folder action: it keeps the
 * OverviewActionViewModelInput, exposes its action information and task item, and its Initialise
 * and OnNext return completed tasks without doing anything.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    [IocType(Key = "ValidateDeleteFolderActionIdentifier")]
    internal sealed class ValidateDeleteFolderActionViewModel
        : AbstractViewModel, IValidateDeleteFolderActionViewModel
    {
        private readonly OverviewActionViewModelInput _input;

        public ValidateDeleteFolderActionViewModel(OverviewActionViewModelInput input)
        {
            // A null input throws here, so the two forwarding properties never see null.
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
