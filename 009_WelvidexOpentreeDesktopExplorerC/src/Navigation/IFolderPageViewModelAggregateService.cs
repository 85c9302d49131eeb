namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using System;
    using Autofac.Extras.Bootstrap;

    /// <summary>
    /// IFolderPageViewModelAggregateService
    /// </summary>
    [IocAggregateService]
    internal interface IFolderPageViewModelAggregateService
    {
        /// <summary>
        /// Gets or sets the CreateFolderNavigationViewModel function.
        /// </summary>
        Func<FolderNavigationViewModelInput, IFolderNavigationViewModel> CreateFolderNavigationViewModel { get; set; }
    }
}
