/*
 * Reads the reference policy prompt for a task item from the documents web service.
 * GetPromptForReferencePolicyActionUowInput bundles the action, the item, the cluster connection
 * and a cancellation token. The unit of work takes that input and resolves the documents service
 * address from the connection's directory. It then builds a client from the connection's identity
 * and the core model's SSL validation setting, and returns the server's response for the item's
 * instance, child and child task identifiers.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Application.Common;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using Welvidex.Opentree.WebApi;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Immutable once built: every property is get-only and set once in the constructor.
    /// </summary>
    public class GetPromptForReferencePolicyActionUowInput
    {
        public ActionInformation ActionInformation { get; }

        public ActionTaskItem Item { get; }

        public IClusterModel Connection { get; }

        public CancellationToken CancellationToken { get; }

        public GetPromptForReferencePolicyActionUowInput(
            ActionInformation actionInformation,
            ActionTaskItem item,
            IClusterModel connection,
            CancellationToken cancellationToken)
        {
            this.ActionInformation = actionInformation ?? throw new ArgumentNullException(nameof(actionInformation));
            this.Item = item ?? throw new ArgumentNullException(nameof(item));
            this.Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            // A CancellationToken is a struct and cannot be null, so unlike the three reference
            // arguments it is stored unchecked; a default token never signals cancellation.
            this.CancellationToken = cancellationToken;
        }
    }

    [IocType]
    class GetPromptForReferencePolicyActionUow
        : IGetPromptForReferencePolicyActionUow
        , IUnitOfWork<PromptForReferencePolicyActionGetResponse>
    {
        private readonly IGetPromptForReferencePolicyActionUowAggregateService _ioc;
        private readonly GetPromptForReferencePolicyActionUowInput _input;

        public GetPromptForReferencePolicyActionUow(
            IGetPromptForReferencePolicyActionUowAggregateService ioc,
            GetPromptForReferencePolicyActionUowInput input)
        {
            this._ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            this._input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public async Task<PromptForReferencePolicyActionGetResponse> Run()
        {
            // The same token goes to both the address lookup and the request, so either awaited
            // call can observe a cancellation.
            using (var documentApi = new DocumentsApi(
                await this._input.Connection.Directory().GetServiceAddress(DocumentsApi.WellKnownServiceName, this._input.CancellationToken),
                this._input.Connection.Identity(),
                this._ioc.CoreModel.Service().DisableSSLValidation))
                return (await documentApi.GetPromptForReferencePolicyAction(
                    this._input.Item.InstanceId,
                    this._input.Item.ChildId,
                    this._input.Item.ChildTaskId,
                    this._input.CancellationToken));
        }
    }
}
