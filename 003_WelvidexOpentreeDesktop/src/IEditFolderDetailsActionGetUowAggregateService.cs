using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Dependencies for the edit folder details get unit of work.
    /// </summary>
    [IocAggregateService]
    interface IEditFolderDetailsActionGetUowAggregateService
    {
        /// <summary>
        /// The core model to use for the request.
        /// </summary>
        ICoreModel CoreModel { get; set; }
    }
}
