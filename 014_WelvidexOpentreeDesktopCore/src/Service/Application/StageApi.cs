/*
 * Maps stage operations inside a numbered context onto HTTP calls: listing and reading use GET,
 * deleting uses DELETE, creating uses PUT and renaming uses POST. Each method builds its path from
 * the context id and, where needed, the stage Guid. Each passes one cancellation token to both
 * DefaultPolicy and the inherited client. Request bodies are serialised to JSON content, which is
 * disposed when the method ends.
 */
namespace Welvidex.Opentree.Desktop.Core.Service.Application
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;
    using Welvidex.Opentree.Application;
    using Welvidex.Opentree.WebApi;
    using Microsoft.AspNetCore.Mvc;

    public class StageApi : AbstractApi
    {
        public static readonly string WellKnownServiceName = "/application/secured";

        public StageApi(Uri basePath, IUserToken userToken, bool allowUntrustedSSL)
            : base(basePath, userToken, allowUntrustedSSL)
        {
        }

        public StageApi(string basePath, IUserToken userToken, bool allowUntrustedSSL)
            : base(basePath, userToken, allowUntrustedSSL)
        {
        }

        /// <summary>
        /// Lists every stage of one context. contextId is interpolated without any check, so zero
        /// or negative ids still reach the server.
        /// </summary>
        public async Task<GetStagesResponse> GetStages(long contextId, CancellationToken cancellationToken)
        {
            GetStagesResponse response = await _client.GetAsync<GetStagesResponse>(
                $"/contexts/{contextId}/stages",
                DefaultPolicy(cancellationToken),
                cancellationToken);

            return response;
        }

        /// <summary>
        /// Reads a single stage by context id and stage Guid. Neither id is validated here, so
        /// Guid.Empty is sent as is.
        /// </summary>
        public async Task<GetStageResponse> GetStage(long contextId, Guid stageId, CancellationToken cancellationToken)
        {
            GetStageResponse response = await _client.GetAsync<GetStageResponse>(
                $"/contexts/{contextId}/Stages/{stageId}",
                DefaultPolicy(cancellationToken),
                cancellationToken);

            return response;
        }

        /// <summary>
        /// The server's answer is deserialised into an ActionResult and handed back to the caller.
        /// </summary>
        public async Task<ActionResult> DeleteStage(long contextId, Guid stageId, CancellationToken cancellationToken)
        {
            ActionResult response = await _client.DeleteAsync<ActionResult>(
                $"/contexts/{contextId}/stages/{stageId}",
                DefaultPolicy(cancellationToken),
                cancellationToken);

            return response;
        }

        /// <summary>
        /// Creation sends a PUT to the stages collection path. A null request is rejected before
        /// any content is built, so nothing is sent over the network.
        /// </summary>
        public async Task<CreateStageResponse> CreateStage(
            long contextId,
            CreateStageRequest request,
            CancellationToken cancellationToken)
        {
            if (request == null)
            {
                throw new ArgumentNullException(nameof(request));
            }

            // The using declaration disposes the JSON content only after the awaited PUT has
            // completed.
            using var content = JsonSerialiserExtensions.GetContent(JsonSerializerConstants.Communication.WithAutoName, request);
            var response = await _client.PutAsync<CreateStageResponse>(
                $"/contexts/{contextId}/stages",
                content,
                DefaultPolicy(cancellationToken),
                cancellationToken);

            return response;
       }

        /// <summary>
        /// Renaming POSTs the request body to the stage's /rename sub-path. Only the request is
        /// null-checked; stageId is not.
        /// </summary>
        public async Task<ActionResult> RenameStage(
            long contextId,
            Guid stageId,
            RenameStageRequest request,
            CancellationToken cancellationToken)
        {
            if (request == null)
            {
                throw new ArgumentNullException(nameof(request));
            }

            // The content is serialised with the same settings as CreateStage and is disposed
            // after the awaited POST.
            using var content = JsonSerialiserExtensions.GetContent(JsonSerializerConstants.Communication.WithAutoName, request);
            var response = await _client.PostAsync<ActionResult>(
                $"/contexts/{contextId}/stages/{stageId}/rename",
                content,
                DefaultPolicy(cancellationToken),
                cancellationToken);

            return response;
        }
    }
}
