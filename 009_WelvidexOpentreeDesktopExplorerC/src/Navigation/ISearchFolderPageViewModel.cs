namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using System.Threading.Tasks;
    using Autofac.Extras.Bootstrap;
    using Welvidex.Opentree.Desktop.Common;
    using Welvidex.Opentree.Desktop.Core;

    /// <summary>
    /// ISearchFolderPageViewModel
    /// </summary>
    internal interface ISearchFolderPageViewModel : IAbstractWizardPageViewModel
    {
        /// <summary>
        /// Gets or sets the SearchFolderNavigation view model.
        /// </summary>
        public ISearchFolderNavigationViewModel SearchFolderNavigation { get; set; }

        /// <summary>
        /// Initialises the page asynchronously. The interface does not say whether this must be
        /// awaited before SearchFolderNavigation is read.
        /// </summary>
        Task Initalise();
    }
}
