namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using System;
    using Autofac.Extras.Bootstrap;

    #region Interface(s)

    /// <summary>
    /// IOrCriteriaContainerViewModelAggregateService
    /// </summary>
    [IocAggregateService(AggregateServiceInstanceScope.InstancePerDependency)]
    internal interface IOrCriteriaContainerViewModelAggregateService : ICriteriaContainerViewModelAggregateService
    {
        /// <summary>
        /// Gets or sets the CreateOrCriteriaItemViewModel function.
        /// </summary>
        public Func<ICriteriaContainerViewModel, IOrCriteriaItemViewModel> CreateOrCriteriaItemViewModel { get; set; }
    }
    #endregion
}
