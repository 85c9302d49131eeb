/*
 * Wraps workflow endpoints scoped by a numeric context id in typed async calls on the inherited
 * _client, each passing DefaultPolicy(cancellationToken) and the caller's token. Reads use GET,
 * creation uses PUT with a JSON body serialized by WithAutoName, and deletion uses DELETE. Only
 * request objects are null-checked. contextId and workflowId go into the route as given; e.g.
 * contextId 7 gives "/contexts/7/workflows".
 */
namespace Welvidex.Opentree.Desktop.Core.Service.Application
{
	using System;
	using System.Threading;
	using System.Threading.Tasks;

	using Welvidex.Opentree.Application;
	using Welvidex.Opentree.WebApi;

	using Microsoft.AspNetCore.Mvc;

	public class WorkflowApi : AbstractApi
	{
		public static readonly string WellKnownServiceName = "/application/secured";

		public WorkflowApi(Uri basePath, IUserToken userToken, bool allowUntrustedSSL)
			: base(basePath, userToken, allowUntrustedSSL) { }

		public WorkflowApi(string basePath, IUserToken userToken, bool allowUntrustedSSL)
			: base(basePath, userToken, allowUntrustedSSL) { }

		public async Task<GetWorkflowsResponse> GetWorkflows(
			long contextId,
			CancellationToken cancellationToken)
		{
			var result = await this._client.GetAsync<GetWorkflowsResponse>($"/contexts/{contextId}/workflows",
				this.DefaultPolicy(cancellationToken),
				cancellationToken);
			return result;
		}

		public async Task<GetWorkflowResponse> GetWorkflow(
			long contextId,
			Guid workflowId,
			CancellationToken cancellationToken)
		{
			var result = await this._client.GetAsync<GetWorkflowResponse>($"/contexts/{contextId}/workflows/{workflowId}",
				this.DefaultPolicy(cancellationToken),
				cancellationToken);
			return result;
		}

		public async Task<CreateWorkflowResponse> CreateWorkflow(
			long contextId,
			CreateWorkflowRequest request,
			CancellationToken cancellationToken)
		{
			// A null request throws ArgumentNullException before any content is built or sent.
			if (request == null)
			{
				throw new ArgumentNullException(nameof(request));
			}

			using (var content = JsonSerializerConstants.Communication.WithAutoName.GetContent(request))
			{
				var result = await this._client.PutAsync<CreateWorkflowResponse>($"/contexts/{contextId}/workflows",
					content,
					this.DefaultPolicy(cancellationToken),
					cancellationToken);
				return result;
			}
		}

		public async Task<ActionResult> DeleteWorkflow(
			long contextId,
			Guid workflowId,
			CancellationToken cancellationToken)
		{
			// The DELETE result is read as ActionResult and returned to the caller as is.
			var result = await this._client.DeleteAsync<ActionResult>($"/contexts/{contextId}/workflows/{workflowId}",
				this.DefaultPolicy(cancellationToken),
				cancellationToken);
			return result;
		}

		public async Task<CreateWorkflowTaskResponse> CreateWorkflowTask(
			long contextId,
			Guid workflowId,
			CreateWorkflowTaskRequest request,
			CancellationToken cancellationToken)
		{
			if (request == null)
			{
				throw new ArgumentNullException(nameof(request));
			}

			// Tasks are created under one workflow via PUT to ".../Tasks". The content is disposed
			// only after the awaited call returns.
			using (var content = JsonSerializerConstants.Communication.WithAutoName.GetContent(request))
			{
				var result = await this._client.PutAsync<CreateWorkflowTaskResponse>($"/contexts/{contextId}/workflows/{workflowId}/Tasks",
					content,
					this.DefaultPolicy(cancellationToken),
					cancellationToken);
				return result;
			}
		}
	}
}
