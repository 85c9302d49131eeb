namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using System;
    using Autofac.Extras.Bootstrap;
    using Welvidex.Opentree.Desktop.Core;

    /// <summary>
    /// ISearchFolderPageViewModelAggregateService
    /// </summary>
    [IocAggregateService]
    internal interface ISearchFolderPageViewModelAggregateService
    {
        /// <summary>
        /// Gets or sets the application messenger. This bundle has the default scope, while the
        /// search folder navigation bundle it creates from is resolved per dependency.
        /// </summary>
        IApplicationMessenger ApplicationMessenger { get; set; }

        /// <summary>
        /// Gets or sets the CreateSearchFolderNavigationViewModel function.
        /// </summary>
        Func<SearchFolderNavigationViewModelInput, ISearchFolderNavigationViewModel> CreateSearchFolderNavigationViewModel { get; set; }

        /// <summary>
        /// Gets or sets the CreateGetSavedSearchesViewModel function.
        /// </summary>
        Func<GetSavedSearchesViewModelInput, IGetSavedSearchesViewModel> CreateGetSavedSearchesViewModel { get; set; }
    }
}
