/*
 * An aggregate service that gives the patch unit of work for the interactive test action access to
 * the core model.
 */
using Autofac.Extras.Bootstrap;

using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.ExplorerControl;

namespace Welvidex.Opentree.Desktop
{
    [IocAggregateService]
    internal interface IPatchTestInteractiveActionUowAggregateService
    {
        ICoreModel CoreModel { get; set; }
    }
}
