namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using Autofac.Extras.Bootstrap;

    #region Class(es)

    /// <summary>
    /// IGetAvailabilityCriteriaItemsUowAggregateService
    /// </summary>
    [IocAggregateService]
    internal interface IGetAvailabilityCriteriaItemsUowAggregateService
    {
        /// <summary>
        /// Gets the CoreModel
        /// </summary>
        public ICoreModel CoreModel { set; get; }
    }
    #endregion
}
