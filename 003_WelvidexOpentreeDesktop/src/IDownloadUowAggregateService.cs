using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Dependencies for the file download unit of work; it reaches the server only through the core
    /// model.
    /// </summary>
    [IocAggregateService]
    interface IDownloadUowAggregateService
    {
        /// <summary>
        /// The core model to use for the request.
        /// </summary>
        ICoreModel CoreModel { get; set; }
    }
}
