/*
 * Gives the folder security action view model the application messenger and three unit-of-work
 * factories, one each for get, patch and post. Each factory is built from its own input type and
 * returns its unit of work wrapped in Owned.
 */
using System;
using Autofac.Extras.Bootstrap;

using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
    [IocAggregateService(InstanceScope = AggregateServiceInstanceScope.Instance)]
    internal interface IManageFolderSecurityActionViewModelAggregateService
    {
        IApplicationMessenger ApplicationMessenger { get; set; }
        Func<ManageFolderSecurityActionGetUowInput, Owned<IManageFolderSecurityActionGetUow>> ManageFolderSecurityActionGetUow { get; set; }
        Func<ManageFolderSecurityActionPatchUowInput, Owned<IManageFolderSecurityActionPatchUow>> ManageFolderSecurityActionPatchUow { get; set; }
        Func<ManageFolderSecurityActionPostUowInput, Owned<IManageFolderSecurityActionPostUow>> ManageFolderSecurityActionPostUow { get; set; }
    }
}
