namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using System;
    using Autofac.Extras.Bootstrap;

    #region Interface(s)

    /// <summary>
    /// IIdlGroupCriteriaViewModelAggregateService
    /// </summary>
    [IocAggregateService(AggregateServiceInstanceScope.InstancePerDependency)]
    internal interface IIdlGroupCriteriaViewModelAggregateService : ITextCriteriaViewModelAggregateService, ICriteriaViewModelAggregateService
    {
        /// <summary>
        /// Gets the IIdlGroupCriteriaContainerViewModel function
        /// </summary>
        Func<IdlGroupCriteriaContainerViewModelInput, IIdlGroupCriteriaContainerViewModel> CreateIntentCriteriaContainerViewModel { get; set; }
    }
    #endregion
}
