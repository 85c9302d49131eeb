using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop
{
    //this service must have unique parameter signature,
    [IocAggregateService]
    interface IGetAvailableTasksUowAggregateService
    {
        /// <summary>
        /// The core model to use for the request.
        /// </summary>
        ICoreModel CoreModel { get; set; }
    }
}
