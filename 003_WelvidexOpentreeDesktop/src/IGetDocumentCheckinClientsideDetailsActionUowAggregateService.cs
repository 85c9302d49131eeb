using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Dependencies for the checkin client-side details get unit of work.
    /// </summary>
    [IocAggregateService]
    interface IGetDocumentCheckinClientsideDetailsActionUowAggregateService
    {
        /// <summary>
        /// The core model to use for the request.
        /// </summary>
        ICoreModel CoreModel { get; set; }
    }
}
