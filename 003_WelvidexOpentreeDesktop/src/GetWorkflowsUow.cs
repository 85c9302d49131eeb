/*
 * Lists the workflows of one context. The input class holds only the context id, connection and
 * token. Run resolves the workflow service address, opens a WorkflowApi client for the
 * connection's identity and returns the API's GetWorkflowsResponse unchanged.
 */
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using System;
using System.Threading;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using Microsoft.AspNetCore.Mvc;

namespace Welvidex.Opentree.Desktop
{
    public class GetWorkflowsUowInput
    {
        public long ContextId { get; }
        public IClusterModel Connection { get; }

        public CancellationToken CancellationToken { get; }

        /// <summary>
        /// Only the connection is checked, and a null value throws ArgumentNullException. The
        /// context id is stored as given.
        /// </summary>
        public GetWorkflowsUowInput(long contextId, IClusterModel connection, CancellationToken cancellationToken)
        {
            ContextId = contextId;
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class GetWorkflowsUow : IGetWorkflowsUow
    {
        private readonly IGetWorkflowsUowAggregateService _ioc;
        private readonly GetWorkflowsUowInput _input;

        public GetWorkflowsUow(IGetWorkflowsUowAggregateService ioc, GetWorkflowsUowInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public async Task<GetWorkflowsResponse> Run()
        {
            var endpoint = await _input.Connection.Directory().GetServiceAddress(WorkflowApi.WellKnownServiceName, _input.CancellationToken);
            // The client is disposed at the end of the using block. The return await keeps the
            // request inside that block until it finishes.
            using (var api = new WorkflowApi(endpoint, _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation))
            {
               return await api.GetWorkflows(_input.ContextId, _input.CancellationToken);
            }
        }
    }
}
