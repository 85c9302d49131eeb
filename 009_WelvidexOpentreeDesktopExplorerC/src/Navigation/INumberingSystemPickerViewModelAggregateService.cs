namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using System;
    using Autofac.Extras.Bootstrap;

    #region Class(es)

    /// <summary>
    /// INumberingSystemPickerViewModelAggregateService
    /// </summary>
    [IocAggregateService(AggregateServiceInstanceScope.InstancePerDependency)]
    internal interface INumberingSystemPickerViewModelAggregateService
    {
        /// <summary>
        /// Gets or sets the GetNumberingCriteriaItemsUow function.
        /// </summary>
        public Func<GetNumberingCriteriaItemsUowInput, Owned<IGetNumberingCriteriaItemsUow>> GetNumberingCriteriaItemsUow { get; set; }
    }
    #endregion
}
