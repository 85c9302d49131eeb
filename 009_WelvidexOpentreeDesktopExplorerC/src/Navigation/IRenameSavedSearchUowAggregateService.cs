namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using Autofac.Extras.Bootstrap;

    /// <summary>
    /// RenameSavedSearchUowAggregateService
    /// </summary>
    [IocAggregateService]
    internal interface IRenameSavedSearchUowAggregateService
    {
        /// <summary>
        /// Gets the CoreModel
        /// </summary>
        ICoreModel CoreModel { set; get; }
    }
}
