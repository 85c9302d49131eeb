namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using Autofac.Extras.Bootstrap;

    #region Class(es)

    /// <summary>
    /// IGetAvailableSearchCriteriaUowAggregateService
    /// </summary>
    [IocAggregateService]
    internal interface IGetAvailableSearchCriteriaUowAggregateService
    {
        /// <summary>
        /// Gets the CoreModel
        /// </summary>
        public ICoreModel CoreModel { set; get; }
    }
    #endregion
}
