/*
 * IoC aggregate whose single dependency for the access-token command is the core model.
 */
using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop.Core.Service.Identity
{
    [IocAggregateService]
    internal interface IGetAccessTokenFromRefreshTokenCommandAggregateService
    {
        ICoreModel CoreModel { get; set; }
    }
}
