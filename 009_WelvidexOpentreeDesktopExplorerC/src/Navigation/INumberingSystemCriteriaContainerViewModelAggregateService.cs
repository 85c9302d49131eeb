namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using System;
    using Autofac.Extras.Bootstrap;

    #region Class(es)
    /// <summary>
    /// INumberingSystemCriteriaContainerViewModelAggregateService
    /// </summary>
    [IocAggregateService(AggregateServiceInstanceScope.InstancePerDependency)]
    internal interface INumberingSystemCriteriaContainerViewModelAggregateService : ICriteriaContainerViewModelAggregateService
    {
        /// <summary>
        /// Gets or sets the CreateNumberingSystemCriteriaItemViewModel function.
        /// </summary>
        public Func<NumberingSystemCriteriaItemViewModelInput, INumberingSystemCriteriaItemViewModel> CreateNumberingSystemCriteriaItemViewModel { get; set; }
    }
    #endregion
}
