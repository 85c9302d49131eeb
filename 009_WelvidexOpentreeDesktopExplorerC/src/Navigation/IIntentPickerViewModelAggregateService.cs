namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using System;
    using Autofac.Extras.Bootstrap;

    #region Class(es)

    /// <summary>
    /// IIntentPickerViewModelAggregateService
    /// </summary>
    [IocAggregateService(AggregateServiceInstanceScope.InstancePerDependency)]
    internal interface IIntentPickerViewModelAggregateService
    {
        /// <summary>
        /// Gets or sets the GetIntentCriteriaItemsUow function.
        /// </summary>
        public Func<GetIntentCriteriaItemsUowInput, Owned<IGetIntentCriteriaItemsUow>> GetIntentCriteriaItemsUow { get; set; }
    }
    #endregion
}
