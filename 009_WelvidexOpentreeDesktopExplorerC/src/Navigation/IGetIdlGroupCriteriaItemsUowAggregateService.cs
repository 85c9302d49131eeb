namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using Autofac.Extras.Bootstrap;

    #region Class(es)

    /// <summary>
    /// IGetIdlGroupCriteriaItemsUowAggregateService
    /// </summary>
    [IocAggregateService]
    internal interface IGetIdlGroupCriteriaItemsUowAggregateService
    {
        /// <summary>
        /// Gets the CoreModel
        /// </summary>
        public ICoreModel CoreModel { set; get; }
    }
    #endregion
}
