/*
 * Declares the aggregate for the check-in client-side details action view model. It holds the
 * messenger plus two factories, one for the get unit and one for the post unit, each taking its
 * own input object and returning the unit wrapped in Owned.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core;
using Serilog;
using System;
using Polly;

namespace Welvidex.Opentree.Desktop
{
    [IocAggregateService(InstanceScope = AggregateServiceInstanceScope.NewInstancePerAggregate)]
    interface IGetDocumentCheckinClientsideDetailsActionViewModelAggregateService
    {
        /// <summary>
        /// The messenger for issuing MVVM messages.
        /// </summary>
        IApplicationMessenger ApplicationMessenger { get; set; }

        Func<GetDocumentCheckinClientsideDetailsActionUowInput, Owned<IGetDocumentCheckinClientsideDetailsActionUow>> GetDocumentCheckinClientsideDetailsActionUow { get; set; }
        Func<PostGetDocumentCheckinClientsideDetailsActionUowInput, Owned<IPostGetDocumentCheckinClientsideDetailsActionUow>> PostGetDocumentCheckinClientsideDetailsAction { get; set; }
    }
}
