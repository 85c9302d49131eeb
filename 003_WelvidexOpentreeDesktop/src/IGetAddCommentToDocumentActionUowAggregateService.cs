using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Dependencies for the add comment to document get unit of work.
    /// </summary>
    [IocAggregateService]
    interface IGetAddCommentToDocumentActionUowAggregateService
    {
        /// <summary>
        /// The core model to use for the request.
        /// </summary>
        ICoreModel CoreModel { get; set; }
    }
}
