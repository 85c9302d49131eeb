namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using System;
    using Autofac.Extras.Bootstrap;
    using Welvidex.Opentree.Desktop.Core;

    /// <summary>
    /// INavigationViewModelAggregateService
    /// </summary>
    [IocAggregateService(AggregateServiceInstanceScope.InstancePerDependency)]
    internal interface INavigationViewModelAggregateService
    {
        /// <summary>
        /// Gets the IApplicationMessenger
        /// </summary>
        public IApplicationMessenger ApplicationMessenger { get; set; }

        /// <summary>
        /// Gets the CreateFolderPageViewModel function.
        /// </summary>
        public Func<FolderPageViewModelInput, IFolderPageViewModel> CreateFolderPageViewModel { get; set; }

        /// <summary>
        /// Gets the CreateSearchFolderPageViewModel function.
        /// </summary>
        public Func<SearchFolderPageViewModelInput, ISearchFolderPageViewModel> CreateSearchFolderPageViewModel { get; set; }

        /// <summary>
        /// Gets the CreateSearchCriteriaPageViewModel function.
        /// </summary>
        public Func<SearchCriteriaPageViewModelInput, ISearchCriteriaPageViewModel> CreateSearchCriteriaPageViewModel { get; set; }
    }
}
