/*
 * IoC aggregate with one factory that turns an AuthenticateCommandInput into an authenticate
 * command.
 */
using System;
using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop.Core.Service.Identity
{
    [IocAggregateService]
    internal interface IAuthenticateUowAggregateService
    {
        Func<AuthenticateCommandInput, IAuthenticateCommand> Authenticate { get; set; }
    }
}
