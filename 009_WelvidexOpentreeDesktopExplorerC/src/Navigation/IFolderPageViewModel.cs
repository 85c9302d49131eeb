namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using System.Threading.Tasks;
    using Autofac.Extras.Bootstrap;
    using Welvidex.Opentree.Desktop.Common;
    using Welvidex.Opentree.Desktop.Core;

    /// <summary>
    /// IFolderPageViewModel
    /// </summary>
    internal interface IFolderPageViewModel : IAbstractWizardPageViewModel
    {
        /// <summary>
        /// Gets or sets the folder navigation.
        /// </summary>
        IFolderNavigationViewModel FolderNavigation { get; set; }

        /// <summary>
        /// Initates the view model.
        /// </summary>
        /// <returns>The <see cref="Task"/></returns>
        Task Initalise();
    }
}
