/*
 * Overview view model for an edit-folder step that passes through the action information and task
 * item of its OverviewActionViewModelInput; Initialise and OnNext return already completed tasks
 * and change nothing.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    [IocType(Key = "EditFolderActionIdentifier")]
    internal sealed class EditFolderActionViewModel
        : AbstractViewModel, IEditFolderActionViewModel
    {
        private readonly OverviewActionViewModelInput _input;

        public EditFolderActionViewModel(OverviewActionViewModelInput input)
        {
            // A null input throws here, so ActionInformation and ActionTaskItem never dereference
            // null.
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
