/*
 * Presents an overview step for the copy basic folder details action and exposes the action
 * information and task item from its input. Its initialise and next steps do no work and complete
 * at once.
 */
using System;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// The key lets this view model be resolved by that action identifier.
    /// </summary>
    [IocType(Key = "CopyBasicFolderDetailsActionIdentifier")]
    class CopyBasicFolderDetailsOverviewActionViewModel : Common.AbstractViewModel, ICopyBasicFolderDetailsOverviewActionViewModel
    {
        readonly OverviewActionViewModelInput _input;

        public ActionInformation ActionInformation => this._input.ActionInformation ;
        public ActionTaskItem    ActionTaskItem    => this._input.ActionTaskItem;


        public CopyBasicFolderDetailsOverviewActionViewModel(OverviewActionViewModelInput input)
        {
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public Task Initialise()
        {
            return Task.CompletedTask ;
        }

        public Task OnNext()
        {
            return Task.CompletedTask;
        }
    }
}
