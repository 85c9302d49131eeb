namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using Autofac.Extras.Bootstrap;

    #region Interface(s)

    /// <summary>
    /// IGetNumberingCriteriaItemsUowAggregateService
    /// </summary>
    [IocAggregateService]
    internal interface IGetNumberingCriteriaItemsUowAggregateService
    {
        /// <summary>
        /// Gets the CoreModel
        /// </summary>
        public ICoreModel CoreModel { set; get; }
    }
    #endregion
}
