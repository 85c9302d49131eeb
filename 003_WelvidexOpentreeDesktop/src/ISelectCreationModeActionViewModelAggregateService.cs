/*
 * Dependencies of the creation mode action: the messenger and a factory for the post unit of work
 * that sends the chosen mode, wrapped in Owned.
 */
using System;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
    [IocAggregateService(InstanceScope = AggregateServiceInstanceScope.InstancePerViewModel)]
    internal interface ISelectCreationModeActionViewModelAggregateService
    {
        IApplicationMessenger ApplicationMessenger { get; set; }

        Func<PostSelectCreationModeUowInput, Owned<IPostSelectCreationModeUow>> PostSelectCreationModeUow { get; set; }
    }
}
