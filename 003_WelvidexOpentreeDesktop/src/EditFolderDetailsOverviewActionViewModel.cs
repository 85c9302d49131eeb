namespace Welvidex.Opentree.Desktop
{
    using System;
    using System.Threading.Tasks;
    using Autofac.Extras.Bootstrap;
    using Welvidex.Opentree.Desktop.Common;

    /// <summary>
    /// View Model class of the EditFolderDetails Overview Action.<br/>
    /// All classes with the at least one ioc dependency should follow <see cref="EditFolderDetailsOverviewActionViewModel"/> structure in order for unit tests to validate all dependencies are passed in.
    /// </summary>
    [IocType(Key = "EditFolderDetailsActionIdentifier")]
    internal class EditFolderDetailsOverviewActionViewModel
        : AbstractViewModel, IEditFolderDetailsOverviewActionViewModel
    {
        private readonly OverviewActionViewModelInput _input;

        /// <summary>Initializes a new instance of the <see cref="EditFolderDetailsOverviewActionViewModel"/> class.</summary>
        /// <exception cref="ArgumentNullException"><paramref name="input"/> argument is <see langword="null"/>.</exception>
        public EditFolderDetailsOverviewActionViewModel(OverviewActionViewModelInput input)
        {
            // The input is required because both exposed properties read straight from it.
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        /// <summary>The action information, usually derived from the service response.</summary>
        public ActionInformation ActionInformation => _input.ActionInformation;

        /// <summary>Initializes this instance.</summary>
        public Task Initialise()
        {
            // There is nothing to load for the overview, so this completes at once.
            return Task.CompletedTask;
        }

        /// <summary>Called when moving to the next screen in the wizard process.</summary>
        public Task OnNext()
        {
            // Moving on needs no work from this screen, so this completes at once.
            return Task.CompletedTask;
        }

        /// <summary>
        /// The ActionTask of this ViewModel.
        /// </summary>
        public ActionTaskItem ActionTaskItem => _input.ActionTaskItem;
    }
}
