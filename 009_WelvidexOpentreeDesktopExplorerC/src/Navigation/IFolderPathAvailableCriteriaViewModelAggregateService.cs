namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using System;
    using Autofac.Extras.Bootstrap;

    #region Class(es)

    /// <summary>
    /// IFolderPathAvailableCriteriaViewModelAggregateService
    /// </summary>
    [IocAggregateService(AggregateServiceInstanceScope.InstancePerDependency)]
    internal interface IFolderPathAvailableCriteriaViewModelAggregateService
    {
        /// <summary>
        /// Gets or sets the CreateCritieriaSelectorViewModel function.
        /// </summary>
        public Func<CriteriaSelectorViewModelInput, ICriteriaSelectorViewModel> CreateCritieriaSelectorViewModel { get; set; }
    }
    #endregion
}
