using Autofac.Extras.Bootstrap;

using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core.Utility;
using Welvidex.Opentree.Desktop.ExplorerControl;
using Welvidex.Opentree.IService;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Gives the interactive action test patch unit of work its core model.
    /// </summary>
    [IocAggregateService]
    internal interface IPatchTestInteractiveActionUowAggregateService
    {
        ICoreModel CoreModel { get; set; }
    }
}
