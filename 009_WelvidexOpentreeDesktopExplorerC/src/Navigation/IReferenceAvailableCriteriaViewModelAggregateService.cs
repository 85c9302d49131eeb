namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using System;
    using Autofac.Extras.Bootstrap;
    #region Class(es)

    /// <summary>
    /// IReferenceAvailableCriteriaViewModelAggregateService
    /// </summary>
    [IocAggregateService(AggregateServiceInstanceScope.InstancePerDependency)]
    internal interface IReferenceAvailableCriteriaViewModelAggregateService
    {
        /// <summary>
        /// Gets or sets the CreateCritieriaSelectorViewModel function.
        /// </summary>
        public Func<CriteriaSelectorViewModelInput, ICriteriaSelectorViewModel> CreateCritieriaSelectorViewModel { get; set; }
    }
    #endregion
}
