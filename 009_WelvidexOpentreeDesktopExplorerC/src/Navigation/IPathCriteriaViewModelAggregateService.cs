namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using System;
    using Autofac.Extras.Bootstrap;

    #region Interface(s)

    /// <summary>
    /// IPathCriteriaViewModelAggregateService
    /// </summary>
    [IocAggregateService(AggregateServiceInstanceScope.InstancePerDependency)]
    internal interface IPathCriteriaViewModelAggregateService : ICriteriaViewModelAggregateService
    {
        /// <summary>
        /// Gets the IPathCriteriaContainerViewModel function
        /// </summary>
        Func<PathCriteriaContainerViewModelInput, IPathCriteriaContainerViewModel> CreatePathCriteriaContainerViewModel { get; set; }
    }
    #endregion
}
