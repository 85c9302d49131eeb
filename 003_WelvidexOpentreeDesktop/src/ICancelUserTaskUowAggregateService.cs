/*
 * Dependency bundle that exposes only the core model.
 */
using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop
{
    [IocAggregateService]
    internal interface ICancelUserTaskUowAggregateService
    {
        ICoreModel CoreModel { get; set; }
    }
}
