/*
 * Declares an aggregate-service interface holding the ICoreModel and a factory for Windows
 * identity commands.
 */
using System;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Identity;

namespace Welvidex.Opentree.Desktop.Core.Service.Identity
{
    [IocAggregateService]
    interface IGetWindowsIntegratedAccessTokenCommandAggregateService
    {
        /// <summary>
        /// Takes a GetWindowsIdentityCommandInput and returns an IGetWindowsIdentityCommand, so a
        /// consumer supplies the input when it obtains the command.
        /// </summary>
        Func<GetWindowsIdentityCommandInput, IGetWindowsIdentityCommand> GetWindowsIdentityCommand { get; set; }
        ICoreModel CoreModel { get; set; }
    }
}
