namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using System;
    using Autofac.Extras.Bootstrap;

    #region Interface(s)

    /// <summary>
    /// IPathCriteriaContainerViewModelAggregateService
    /// </summary>
    [IocAggregateService(AggregateServiceInstanceScope.InstancePerDependency)]
    internal interface IPathCriteriaContainerViewModelAggregateService : ICriteriaContainerViewModelAggregateService
    {
        /// <summary>
        /// Gets or sets the CreateFolderCriteriaItemViewModel function.
        /// </summary>
        public Func<FolderCriteriaItemViewModelInput, IFolderCriteriaItemViewModel> CreateFolderCriteriaItemViewModel { get; set; }
    }
    #endregion
}
