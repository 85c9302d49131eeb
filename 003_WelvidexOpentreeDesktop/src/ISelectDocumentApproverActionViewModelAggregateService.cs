/*
 * Dependencies of the document approver action: the messenger, a get unit of work that loads
 * approver data and a post unit of work that submits the choice, each returned in Owned.
 */
using System;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
    [IocAggregateService(InstanceScope = AggregateServiceInstanceScope.InstancePerViewModel)]
    internal interface ISelectDocumentApproverActionViewModelAggregateService
    {
        IApplicationMessenger ApplicationMessenger { get; set; }

        Func<GetSelectDocumentApproverActionUowInput, Owned<IGetSelectDocumentApproverActionUow>> GetSelectDocumentApproverActionUow { get; set; }

        Func<PostSelectDocumentApproverActionUowInput, Owned<IPostSelectDocumentApproverActionUow>> PostSelectDocumentApproverActionUow { get; set; }
    }
}
