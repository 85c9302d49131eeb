/*
 * Gives the team description unit of work access to the core model.
 */
namespace Welvidex.Opentree.Desktop
{
    using Autofac.Extras.Bootstrap;

    [IocAggregateService]
    internal interface ISetTeamDescriptionUowAggregateService
    {
        ICoreModel CoreModel { get; set; }
    }
}
