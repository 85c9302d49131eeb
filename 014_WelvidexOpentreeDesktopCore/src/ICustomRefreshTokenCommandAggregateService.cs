/*
 * IoC aggregate supplying application info and a factory that builds a core refresh-token command
 * from its input.
 */
using System;
using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop.Core
{
    [IocAggregateService]
    internal interface ICustomRefreshTokenCommandAggregateService
    {
        IApplicationInfo ApplicationInfo { get; set; }

        Func<RefreshTokenCommandInput, ICoreRefreshTokenCommand> CoreRefreshToken { get; set; }
    }
}
