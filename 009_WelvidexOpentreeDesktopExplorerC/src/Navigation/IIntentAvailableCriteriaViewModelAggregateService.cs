namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using System;
    using Autofac.Extras.Bootstrap;

    #region Class(es)

    /// <summary>
    /// IIntentAvailableCriteriaViewModelAggregateService
    /// </summary>
    [IocAggregateService(AggregateServiceInstanceScope.InstancePerDependency)]
    internal interface IIntentAvailableCriteriaViewModelAggregateService
    {
        /// <summary>
        /// Gets or sets the CreateCritieriaSelectorViewModel function.
        /// </summary>
        public Func<CriteriaSelectorViewModelInput, ICriteriaSelectorViewModel> CreateCritieriaSelectorViewModel { get; set; }
    }
    #endregion
}
