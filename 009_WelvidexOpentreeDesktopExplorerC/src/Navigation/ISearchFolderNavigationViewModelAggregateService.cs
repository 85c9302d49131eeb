namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using System;
    using Autofac.Extras.Bootstrap;
    using Welvidex.Opentree.Desktop.Common;
    using Welvidex.Opentree.Desktop.Core;

    /// <summary>
    /// ISearchFolderNavigationViewModelAggregateService
    /// </summary>
    [IocAggregateService(AggregateServiceInstanceScope.InstancePerDependency)]
    internal interface ISearchFolderNavigationViewModelAggregateService
    {
        /// <summary>
        /// Gets the IApplicationMessenger
        /// </summary>
        public IApplicationMessenger ApplicationMessenger { get; set; }

        /// <summary>
        /// Gets or sets the CreateSearchFolderNode function.
        /// </summary>
        public Func<SearchFolderNodeInput, ISearchFolderNode> CreateSearchFolderNode { get; set; }

        /// <summary>
        /// Gets or sets the CreateSearchItemNode function.
        /// </summary>
        public Func<SearchItemNodeInput, ISearchItemNode> CreateSearchItemNode { get; set; }

        /// <summary>
        /// Gets or sets the GetSearchFoldersUow function.
        /// </summary>
        public Func<GetSearchFoldersUowInput, Owned<IGetSearchFoldersUow>> GetSearchFoldersUow { get; set; }
    }
}
