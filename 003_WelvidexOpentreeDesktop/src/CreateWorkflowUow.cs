/*
 * Creates a new workflow on the server. The input class carries the context id, name, cluster
 * connection and cancellation token. Run resolves the workflow service address, opens a
 * WorkflowApi client and sends a request holding only the name. It returns the API's response
 * without inspecting it.
 */
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using System;
using System.Threading;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop
{
    public class CreateWorkflowUowInput
    {
        public long ContextId { get; }
        public string Name { get; }
        public IClusterModel Connection { get; }

        public CancellationToken CancellationToken { get; }

        /// <summary>
        /// Name and connection must be non-null or ArgumentNullException is thrown. The context id
        /// is stored as given, and an empty name string passes.
        /// </summary>
        public CreateWorkflowUowInput(long contextId, string name, IClusterModel connection, CancellationToken cancellationToken)
        {
            ContextId = contextId;
            Name = name ?? throw new ArgumentNullException(nameof(name));
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class CreateWorkflowUow : ICreateWorkflowUow
    {
        private readonly ICreateWorkflowUowAggregateService _ioc;
        private readonly CreateWorkflowUowInput _input;

        public CreateWorkflowUow(ICreateWorkflowUowAggregateService ioc, CreateWorkflowUowInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public async Task<CreateWorkflowResponse> Run()
        {
            var endpoint = await _input.Connection.Directory().GetServiceAddress(WorkflowApi.WellKnownServiceName, _input.CancellationToken);
            // The client lives only for this call and is disposed once the awaited request
            // completes or throws.
            using (var api = new WorkflowApi(endpoint, _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation))
            {
                var request = new CreateWorkflowRequest() { Name = _input.Name };

                return await api.CreateWorkflow(_input.ContextId, request, _input.CancellationToken);
            }
        }
    }
}
