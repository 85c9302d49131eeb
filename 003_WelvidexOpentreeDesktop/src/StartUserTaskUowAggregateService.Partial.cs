/*
 * Gives the start user task unit of work access to the core model.
 */
namespace Welvidex.Opentree.Desktop
{
    using Autofac.Extras.Bootstrap;

    [IocAggregateService]
    internal interface IStartUserTaskUowAggregateService
    {
        ICoreModel CoreModel { get; set; }
    }
}
