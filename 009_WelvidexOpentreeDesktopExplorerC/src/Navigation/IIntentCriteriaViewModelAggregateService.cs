namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using System;
    using Autofac.Extras.Bootstrap;

    #region Interface(s)

    /// <summary>
    /// IIntentCriteriaViewModelAggregateService
    /// </summary>
    [IocAggregateService(AggregateServiceInstanceScope.InstancePerDependency)]
    internal interface IIntentCriteriaViewModelAggregateService : ITextCriteriaViewModelAggregateService, ICriteriaViewModelAggregateService
    {
        /// <summary>
        /// Gets the IIntentCriteriaContainerViewModel function
        /// </summary>
        Func<IntentCriteriaContainerViewModelInput, IIntentCriteriaContainerViewModel> CreateIntentCriteriaContainerViewModel { get; set; }
    }
    #endregion
}
