namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using Autofac.Extras.Bootstrap;

    /// <summary>
    /// INavigateToFavouriteUowAggregateService
    /// </summary>
    [IocAggregateService]
    internal interface INavigateToFavouriteUowAggregateService
    {
        /// <summary>
        /// Gets the CoreModel
        /// </summary>
        ICoreModel CoreModel { set; get; }
    }
}
