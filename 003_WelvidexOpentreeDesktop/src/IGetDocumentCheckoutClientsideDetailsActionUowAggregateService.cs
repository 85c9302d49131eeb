using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Dependencies for the checkout client-side details get unit of work.
    /// </summary>
    [IocAggregateService]
    interface IGetDocumentCheckoutClientsideDetailsActionUowAggregateService
    {
        /// <summary>
        /// The core model to use for the request.
        /// </summary>
        ICoreModel CoreModel { get; set; }
    }
}
