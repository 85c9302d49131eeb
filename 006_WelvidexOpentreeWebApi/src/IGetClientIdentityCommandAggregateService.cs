using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.WebApi
{
    /// <summary>
    /// GetClientIdentity command ioc aggregate service; the command needs nothing from the container.
    /// </summary>
    [IocAggregateService]
    public interface IGetClientIdentityCommandAggregateService
    {
    }
}
