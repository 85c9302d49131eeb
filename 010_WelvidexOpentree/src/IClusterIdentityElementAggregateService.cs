/*
 * Declares the injected factory that ClusterIdentityElement calls to build a refresh-token command
 * from its input.
 */
using System;
using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree
{
    [IocAggregateService(AggregateServiceInstanceScope.LocalModelScope)]
    interface IClusterIdentityElementAggregateService
    {
        Func<RefreshTokenCommandInput, IRefreshTokenCommand> RefreshToken { get; set; }
    }
}
