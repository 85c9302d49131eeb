namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using Autofac.Extras.Bootstrap;

    /// <summary>
    /// IGotoPathUowAggregateService
    /// </summary>
    [IocAggregateService]
    internal interface IGotoPathUowAggregateService
    {
        /// <summary>
        /// Gets the CoreModel
        /// </summary>
        ICoreModel CoreModel { set; get; }
    }
}
