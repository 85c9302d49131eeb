namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using System;
    using Autofac.Extras.Bootstrap;

    #region Class(es)

    /// <summary>
    /// IIdlGroupCriteriaContainerViewModelAggregateService
    /// </summary>
    [IocAggregateService(AggregateServiceInstanceScope.InstancePerDependency)]
    internal interface IIdlGroupCriteriaContainerViewModelAggregateService : ICriteriaContainerViewModelAggregateService
    {
        /// <summary>
        /// Gets or sets the CreateIdlCriteriaItemViewModel function.
        /// </summary>
        public Func<IdlGroupCriteriaItemViewModelInput, IIdlGroupCriteriaItemViewModel> CreateIdlCriteriaItemViewModel { get; set; }
    }
    #endregion
}
