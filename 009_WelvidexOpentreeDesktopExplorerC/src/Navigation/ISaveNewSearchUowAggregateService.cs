namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using Autofac.Extras.Bootstrap;
    using Welvidex.Opentree.Core;

    /// <summary>
    /// ISaveNewSearchUowAggregateService
    /// </summary>
    [IocAggregateService]
    internal interface ISaveNewSearchUowAggregateService
    {
        /// <summary>
        /// Gets the CoreModel
        /// </summary>
        ICoreModel CoreModel { set; get; }
    }
}
