namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using Autofac.Extras.Bootstrap;

    #region Class(es)

    /// <summary>
    /// IGetCreatedCriteriaItemsUowAggregateService
    /// </summary>
    [IocAggregateService]
    internal interface IGetCreatedCriteriaItemsUowAggregateService
    {
        /// <summary>
        /// Gets the CoreModel
        /// </summary>
        public ICoreModel CoreModel { set; get; }
    }
    #endregion
}
