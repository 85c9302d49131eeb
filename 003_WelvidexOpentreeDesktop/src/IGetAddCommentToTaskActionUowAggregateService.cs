using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Dependencies for the add comment to task get unit of work.
    /// </summary>
    [IocAggregateService]
    interface IGetAddCommentToTaskActionUowAggregateService
    {
        /// <summary>
        /// The core model to use for the request.
        /// </summary>
        ICoreModel CoreModel { get; set; }
    }
}
