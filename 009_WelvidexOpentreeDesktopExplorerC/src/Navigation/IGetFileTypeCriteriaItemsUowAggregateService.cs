namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using Autofac.Extras.Bootstrap;

    #region Class(es)

    /// <summary>
    /// IGetFileTypeCriteriaItemsUowAggregateService
    /// </summary>
    [IocAggregateService]
    internal interface IGetFileTypeCriteriaItemsUowAggregateService
    {
        /// <summary>
        /// Gets the CoreModel
        /// </summary>
        public ICoreModel CoreModel { set; get; }
    }
    #endregion
}
