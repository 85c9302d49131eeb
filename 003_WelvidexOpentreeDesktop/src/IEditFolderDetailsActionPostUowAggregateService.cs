using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Dependencies for the edit folder details post unit of work.
    /// </summary>
    [IocAggregateService]
    interface IEditFolderDetailsActionPostUowAggregateService
    {
        /// <summary>
        /// The core model to use for the request.
        /// </summary>
        ICoreModel CoreModel { get; set; }
    }
}
