namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using System;
    using Autofac.Extras.Bootstrap;

    #region Class(es)

    /// <summary>
    /// IKeywordValuePickerViewModelAggregateService
    /// </summary>
    [IocAggregateService(AggregateServiceInstanceScope.InstancePerDependency)]
    internal interface IKeywordValuePickerViewModelAggregateService
    {
        /// <summary>
        /// Gets or sets the GetKeywordCriteriaItemsUow function.
        /// </summary>
        public Func<GetKeywordCriteriaItemsUowInput, Owned<IGetKeywordCriteriaItemsUow>> GetKeywordCriteriaItemsUow { get; set; }
    }
    #endregion
}
