namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using System;
    using Autofac.Extras.Bootstrap;

    #region Interface(s)

    /// <summary>
    /// INumberingSystemCriteriaViewModelAggregateService
    /// </summary>
    [IocAggregateService(AggregateServiceInstanceScope.InstancePerDependency)]
    internal interface INumberingSystemCriteriaViewModelAggregateService : ITextCriteriaViewModelAggregateService, ICriteriaViewModelAggregateService
    {
        /// <summary>
        /// Gets the INumberingSystemCriteriaContainerViewModel function
        /// </summary>
        Func<NumberingSystemCriteriaContainerViewModelInput, INumberingSystemCriteriaContainerViewModel> CreateNumberingSystemCriteriaContainerViewModel { get; set; }
    }
    #endregion
}
