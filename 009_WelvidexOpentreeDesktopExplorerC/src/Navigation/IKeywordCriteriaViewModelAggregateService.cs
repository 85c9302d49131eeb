namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using System;
    using Autofac.Extras.Bootstrap;

    #region Interface(s)

    /// <summary>
    /// IKeywordCriteriaViewModelAggregateService
    /// </summary>
    [IocAggregateService(AggregateServiceInstanceScope.InstancePerDependency)]
    internal interface IKeywordCriteriaViewModelAggregateService : ICriteriaViewModelAggregateService
    {
        /// <summary>
        /// Gets the IKeywordCriteriaContainerViewModel function
        /// </summary>
        Func<KeywordCriteriaContainerViewModelInput, IKeywordCriteriaContainerViewModel> CreateKeywordCriteriaContainerViewModel { get; set; }

        /// <summary>
        /// Gets the ITextCriteriaContainerViewModel function
        /// </summary>
        Func<TextCriteriaContainerViewModelInput, ITextCriteriaContainerViewModel> CreateTextCriteriaContainerViewModel { get; set; }

        /// <summary>
        /// Gets the IDateTimeCriteriaContainerViewModel function
        /// </summary>
        Func<DateTimeCriteriaContainerViewModelInput, IDateTimeCriteriaContainerViewModel> CreateDateTimeCriteriaContainerViewModel { get; set; }
    }
    #endregion
}
