/*
 * Deletes one workflow on the server. The input class holds the context id, workflow id,
 * connection and token. Run asks the connection's directory for the workflow service address,
 * opens a WorkflowApi client and passes the deletion through. It returns the ActionResult the API
 * gives back.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using Microsoft.AspNetCore.Mvc;

namespace Welvidex.Opentree.Desktop
{
    public class DeleteWorkflowUowInput
    {
        public long ContextId { get; }
        public Guid WorkflowId { get; }
        public IClusterModel Connection { get; }

        public CancellationToken CancellationToken { get; }

        public DeleteWorkflowUowInput(long contextId, Guid workflowId,  IClusterModel connection, CancellationToken cancellationToken)
        {
            // An empty Guid counts as a missing id and is rejected with ArgumentNullException. A
            // blank id therefore fails here, before any network call is made.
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
    internal class DeleteWorkflowUow : IDeleteWorkflowUow
    {
        private readonly IDeleteWorkflowUowAggregateService _ioc;
        private readonly DeleteWorkflowUowInput _input;

        public DeleteWorkflowUow(IDeleteWorkflowUowAggregateService ioc, DeleteWorkflowUowInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public async Task<ActionResult> Run()
        {
            var endpoint = await _input.Connection.Directory().GetServiceAddress(WorkflowApi.WellKnownServiceName, _input.CancellationToken);
            using (var api = new WorkflowApi(endpoint, _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation))
            {
                // The token passed to the address lookup is passed here as well, so one
                // cancellation token covers both awaits.
                return await api.DeleteWorkflow( _input.ContextId, _input.WorkflowId, _input.CancellationToken);
            }
        }
    }
}
