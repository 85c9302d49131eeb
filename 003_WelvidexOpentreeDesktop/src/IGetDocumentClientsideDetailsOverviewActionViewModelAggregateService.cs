/*
 * Declares the aggregate for the client-side details overview action view model. It holds the
 * messenger and factories for its get and post units, each returning the unit wrapped in Owned.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core;
using Serilog;
using System;
using Polly;

namespace Welvidex.Opentree.Desktop
{
    [IocAggregateService(InstanceScope = AggregateServiceInstanceScope.NewInstancePerAggregate)]
    interface IGetDocumentClientsideDetailsOverviewActionViewModelAggregateService
    {
        /// <summary>
        /// The messenger for issuing MVVM messages.
        /// </summary>
        IApplicationMessenger ApplicationMessenger { get; set; }

        Func<GetDocumentClientsideDetailsActionUowInput, Owned<IGetDocumentClientsideDetailsActionUow>> GetDocumentClientsideDetailsActionUow { get; set; }
        /// <summary>
        /// The post unit takes its own input type, separate from the get unit's.
        /// </summary>
        Func<PostGetDocumentClientsideDetailsActionUowInput, Owned<IPostGetDocumentClientsideDetailsActionUow>> PostGetDocumentClientsideDetailsUow { get; set; }
    }
}
