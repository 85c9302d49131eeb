/*
 * Dependencies of the copy intent action: the messenger plus a get unit of work for the intents
 * and a post unit of work for the chosen intent, each wrapped in Owned.
 */
using System;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
    [IocAggregateService(InstanceScope = AggregateServiceInstanceScope.InstancePerViewModel)]
    internal interface ISelectCopyIntentActionViewModelAggregateService
    {
        IApplicationMessenger ApplicationMessenger { get; set; }

        Func<GetSelectCopyIntentsUowInput, Owned<IGetSelectCopyIntentsUow>> GetSelectCopyIntentsUow { get; set; }

        Func<PostSelectCopyIntentUowInput, Owned<IPostSelectCopyIntentUow>> PostSelectCopyIntentUow { get; set; }
    }
}
