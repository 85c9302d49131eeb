namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using System;
    using Autofac.Extras.Bootstrap;

    #region Class(es)
    /// <summary>
    /// IKeywordCriteriaContainerViewModelAggregateService
    /// </summary>
    [IocAggregateService(AggregateServiceInstanceScope.InstancePerDependency)]
    internal interface IKeywordCriteriaContainerViewModelAggregateService : ICriteriaContainerViewModelAggregateService
    {
        /// <summary>
        /// Gets or sets the CreateKeywordCriteriaItemViewModel function.
        /// </summary>
        public Func<KeywordCriteriaItemViewModelInput, IKeywordCriteriaItemViewModel> CreateKeywordCriteriaItemViewModel { get; set; }
    }
    #endregion
}
