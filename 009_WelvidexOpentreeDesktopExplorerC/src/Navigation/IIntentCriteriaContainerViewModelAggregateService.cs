namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using System;
    using Autofac.Extras.Bootstrap;

    #region Class(es)

    /// <summary>
    /// IIntentCriteriaContainerViewModelAggregateService
    /// </summary>
    [IocAggregateService(AggregateServiceInstanceScope.InstancePerDependency)]
    internal interface IIntentCriteriaContainerViewModelAggregateService : ICriteriaContainerViewModelAggregateService
    {
        /// <summary>
        /// Gets or sets the CreateIntentCriteriaItemViewModel function.
        /// </summary>
        public Func<IntentCriteriaItemViewModelInput, IIntentCriteriaItemViewModel> CreateIntentCriteriaItemViewModel { get; set; }
    }
    #endregion
}
