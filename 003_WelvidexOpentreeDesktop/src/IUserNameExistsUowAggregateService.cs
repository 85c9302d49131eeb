/*
 * Supplies the core model to the unit of work that checks whether a user name exists.
 */
using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop
{
    [IocAggregateService]
    internal interface IUserNameExistsUowAggregateService
    {
        ICoreModel CoreModel { get; set; }
    }
}
