/*
 * Gives the role description unit of work access to the core model.
 */
namespace Welvidex.Opentree.Desktop
{
    using Autofac.Extras.Bootstrap;

    [IocAggregateService]
    internal interface ISetRoleDescriptionUowAggregateService
    {
        ICoreModel CoreModel { get; set; }
    }
}
