/*
 * An aggregate service that gives the folder security patch unit of work access to the core model.
 */
using Autofac.Extras.Bootstrap;

using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Identity;

namespace Welvidex.Opentree.Desktop
{
    [IocAggregateService]
    internal interface IManageFolderSecurityActionPatchUowAggregateService
    {
        ICoreModel CoreModel { get; set; }
    }
}
