/*
 * Looks up the workflow service address through the connection's directory, then opens a
 * WorkflowApi client with the connection's identity and the core model's DisableSSLValidation
 * setting. It sends the task request for the input's context and workflow ids and returns the API
 * call's result directly.
 */
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using System;
using System.Threading;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Calls the server's workflow API to add one task to an existing workflow. The task is sent
    /// with its identifier and definition detail.
    /// </summary>
    [IocType]
    internal class CreateWorkflowTaskUow: ICreateWorkflowTaskUow
    {
        private readonly ICreateWorkflowTaskUowAggregateService _ioc;
        private readonly CreateWorkflowTaskUowInput _input;

        public CreateWorkflowTaskUow(ICreateWorkflowTaskUowAggregateService ioc, CreateWorkflowTaskUowInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public async Task<CreateWorkflowTaskResponse> Run()
        {
            var endpoint = await _input.Connection.Directory().GetServiceAddress(WorkflowApi.WellKnownServiceName, _input.CancellationToken);
            // The using block disposes the client when the call returns, throws or is cancelled.
            // Each Run opens and releases its own client, and nothing is shared between runs.
            using (var api = new WorkflowApi(endpoint, _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation))
            {
                var request = new CreateWorkflowTaskRequest 
                {
                 TaskIdentifier = _input.TaskIdentifier, 
                 TaskDefinitionDetail=_input.TaskDefinitionDetail
                };

                return await api.CreateWorkflowTask(_input.ContextId, _input.WorkflowId, request, _input.CancellationToken);
            }
        }
    }
}
