/*
 * Supplies the core model to the unit of work that updates a user.
 */
using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop
{
    [IocAggregateService]
    internal interface IUpdateUserUowAggregateService
    {
        ICoreModel CoreModel { get; set; }
    }
}
