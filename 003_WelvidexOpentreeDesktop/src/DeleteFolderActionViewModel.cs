/*
 * Overview view model for a delete-folder step: it holds the OverviewActionViewModelInput and
 * exposes its action information and task item, while Initialise and OnNext complete at once
 * without doing any work.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    [IocType(Key = "DeleteFolderActionIdentifier")]
    internal sealed class DeleteFolderActionViewModel
        : AbstractViewModel, IDeleteFolderActionViewModel
    {
        /// <summary>
        /// Null is rejected in the constructor, so both forwarding properties can read this field
        /// without checks.
        /// </summary>
        private readonly OverviewActionViewModelInput _input;

        public DeleteFolderActionViewModel(OverviewActionViewModelInput input)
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
