/*
 * Reads a single workflow from the server. The input class validates and carries the context id,
 * workflow id, connection and token. Run resolves the workflow service address from the
 * connection's directory, opens a disposable WorkflowApi client and returns the
 * GetWorkflowResponse unchanged. ManageWorkflowViewModel.NavigateTo uses this result to fill its
 * task and stage lists.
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

    public class GetWorkflowUowInput
    {
        public long ContextId { get; }
        public Guid WorkflowId { get; }
        public IClusterModel Connection { get; }

        public CancellationToken CancellationToken { get; }

        public GetWorkflowUowInput(long contextId, Guid workflowId,  IClusterModel connection, CancellationToken cancellationToken)
        {
            // Guid.Empty is treated as an absent id and rejected with ArgumentNullException. The
            // connection must also be non-null, while any context id is accepted.
            if (workflowId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(workflowId));
            }

            WorkflowId = workflowId;
            ContextId = contextId;
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class GetWorkflowUow : IGetWorkflowUow
    {
        private readonly IGetWorkflowUowAggregateService _ioc;
        private readonly GetWorkflowUowInput _input;

        public GetWorkflowUow(IGetWorkflowUowAggregateService ioc, GetWorkflowUowInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public async Task<GetWorkflowResponse> Run()
        {
            var endpoint = await _input.Connection.Directory().GetServiceAddress(WorkflowApi.WellKnownServiceName, _input.CancellationToken);
            // The DisableSSLValidation setting is read from the core model's service on every Run,
            // not captured when the object is constructed.
            using (var api = new WorkflowApi(endpoint, _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation))
            {
                return await api.GetWorkflow( _input.ContextId,  _input.WorkflowId,  _input.CancellationToken);
            }
        }
    }
}
