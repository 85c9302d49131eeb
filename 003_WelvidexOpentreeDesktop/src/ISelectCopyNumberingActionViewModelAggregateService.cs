/*
 * Dependencies of the copy numbering action: the messenger, a factory for the numbering view
 * model, and a get and a post unit of work for numbering. Both units of work come in Owned, so
 * each call gives an instance that the caller disposes.
 */
using System;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
    [IocAggregateService(InstanceScope = AggregateServiceInstanceScope.InstancePerViewModel)]
    internal interface ISelectCopyNumberingActionViewModelAggregateService
    {
        IApplicationMessenger ApplicationMessenger { get; set; }

        Func<NumberingViewModelInput, INumberingViewModel> CreateNumberingViewModel { get; set; }

        Func<GetSelectCopyNumberingActionUowInput, Owned<IGetSelectCopyNumberingActionUow>> GetSelectCopyNumberingActionUow { get; set; }

        Func<PostSelectCopyNumberingActionUowInput, Owned<IPostSelectCopyNumberingActionUow>> PostSelectCopyNumberingActionUow { get; set; }
    }
}
