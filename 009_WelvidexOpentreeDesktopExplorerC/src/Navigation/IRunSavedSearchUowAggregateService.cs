namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using Autofac.Extras.Bootstrap;

    /// <summary>
    /// RunSavedSearchUowAggregateService
    /// </summary>
    [IocAggregateService]
    internal interface IRunSavedSearchUowAggregateService
    {
        /// <summary>
        /// Gets the CoreModel
        /// </summary>
        ICoreModel CoreModel { set; get; }
    }
}
