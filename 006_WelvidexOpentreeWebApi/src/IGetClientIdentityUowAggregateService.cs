using System;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Core;

namespace Welvidex.Opentree.WebApi
{
    /// <summary>
    /// GetClientIdentity unit of work ioc aggregate service
    /// </summary>
    [IocAggregateService]
    public interface IGetClientIdentityUowAggregateService
    {
        /// <summary>
        /// Get client identity command
        /// </summary>
        /// <value>GetClientIdentityCommand</value>
        Func<GetClientIdentityInput, IGetClientIdentityCommand> GetClientIdentityCommand { get; set; }
    }
}
