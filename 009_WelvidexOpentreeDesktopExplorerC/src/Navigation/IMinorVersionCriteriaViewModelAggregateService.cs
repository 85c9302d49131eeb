namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using System;
    using Autofac.Extras.Bootstrap;

    #region Interface(s)

    /// <summary>
    /// IMinorVersionCriteriaViewModelAggregateService
    /// </summary>
    [IocAggregateService(AggregateServiceInstanceScope.InstancePerDependency)]
    internal interface IMinorVersionCriteriaViewModelAggregateService : ITextCriteriaViewModelAggregateService, ICriteriaViewModelAggregateService
    {
        /// <summary>
        /// Gets the IVersionCriteriaContainerViewModel function
        /// </summary>
        Func<VersionCriteriaContainerViewModelInput, IVersionCriteriaContainerViewModel> CreateVersionCriteriaContainerViewModel { get; set; }
    }
    #endregion
}
