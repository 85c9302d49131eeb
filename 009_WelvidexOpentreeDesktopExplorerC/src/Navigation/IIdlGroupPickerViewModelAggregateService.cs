namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using System;
    using Autofac.Extras.Bootstrap;

    #region Class(es)

    /// <summary>
    /// IIdlGroupPickerViewModelAggregateService
    /// </summary>
    [IocAggregateService(AggregateServiceInstanceScope.InstancePerDependency)]
    internal interface IIdlGroupPickerViewModelAggregateService
    {
        /// <summary>
        /// Gets or sets the GetIdlGroupCriteriaItemsUow function.
        /// </summary>
        public Func<GetIdlGroupCriteriaItemsUowInput, Owned<IGetIdlGroupCriteriaItemsUow>> GetIdlGroupCriteriaItemsUow { get; set; }
    }
    #endregion
}
