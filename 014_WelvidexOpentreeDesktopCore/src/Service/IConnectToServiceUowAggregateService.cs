/*
 * IoC aggregate exposing one factory that turns a ConnectToServiceCommandInput into a
 * connect-to-service command.
 */
using System;
using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop.Core.Service
{
    [IocAggregateService]
    internal interface IConnectToServiceUowAggregateService
    {
        Func<ConnectToServiceCommandInput, IConnectToServiceCommand> ConnectToService { get; set; }
    }
}
