namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using Welvidex.Opentree.Desktop.Common;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using System.Windows.Input;

    /// <summary>
    /// ISearchCriteriaPageViewModel
    /// </summary>
    internal interface ISearchCriteriaPageViewModel : IAbstractWizardPageViewModel
    {
        /// <summary>
        /// Gets or sets the selected criterias.
        /// </summary>
        IList<ICriteriaViewModel> SelectedCriterias { get; }

        /// <summary>
        /// Gets the Search  command.
        /// </summary>
        ICommand SearchCriteriaCommand { get; }

        /// <summary>
        /// Async initialise the view model.
        /// </summary>
        /// <returns>The <see cref="Task"/>.</returns>
        Task Initialise();

        /// <summary>
        /// Sets the Folder navigation.
        /// </summary>
        Task SetFolderNavigation(IFolderNavigationViewModel folderNavigation);
    }
}
