namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using System;
    using Autofac.Extras.Bootstrap;

    #region Interface(s)

    /// <summary>
    /// IMajorVersionCriteriaViewModelAggregateService
    /// </summary>
    [IocAggregateService(AggregateServiceInstanceScope.InstancePerDependency)]
    internal interface IMajorVersionCriteriaViewModelAggregateService : ICriteriaViewModelAggregateService
    {
        /// <summary>
        /// Gets the IVersionCriteriaContainerViewModel function
        /// </summary>
        Func<VersionCriteriaContainerViewModelInput, IVersionCriteriaContainerViewModel> CreateVersionCriteriaContainerViewModel { get; set; }
    }
    #endregion
}
