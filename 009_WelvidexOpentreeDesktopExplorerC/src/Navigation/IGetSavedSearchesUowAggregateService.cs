using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using Autofac.Extras.Bootstrap;

    /// <summary>
    /// IGetSavedSearchesUowAggregateService
    /// </summary>
    [IocAggregateService]
    internal interface IGetSavedSearchesUowAggregateService
    {
        /// <summary>
        /// Gets the CoreModel
        /// </summary>
        public ICoreModel CoreModel { set; get; }
    }
}
