/*
 * Overview step view model for the basic folder details action, registered under the same key as
 * the editing view model. It only exposes the input's action information and task item. Initialise
 * and OnNext do no work and return already completed tasks.
 */
namespace Welvidex.Opentree.Desktop
{
    using System;
    using System.Threading.Tasks;
    using System.Windows.Input;
    using Autofac.Extras.Bootstrap;
    using Welvidex.Opentree.Desktop.Common;

    [IocTypeAttribute(Key = "BasicFolderDetailsActionIdentifier")]
    class BasicFolderDetailsOverviewActionViewModel : AbstractViewModel, IBasicFolderDetailsOverviewActionViewModel
    {
        readonly OverviewActionViewModelInput _input;

        public ActionInformation ActionInformation => _input.ActionInformation;

        public ActionTaskItem ActionTaskItem => _input.ActionTaskItem;

        public BasicFolderDetailsOverviewActionViewModel(OverviewActionViewModelInput input)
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
