namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using Autofac.Extras.Bootstrap;

    /// <summary>
    /// INavigateTreeNodeUowAggregateService
    /// </summary>
    [IocAggregateService]
    internal interface INavigateTreeNodeUowAggregateService
    {
        /// <summary>
        /// Gets the CoreModel
        /// </summary>
        ICoreModel CoreModel { set; get; }
    }
}
