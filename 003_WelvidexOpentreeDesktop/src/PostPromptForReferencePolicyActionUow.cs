/*
 * Sends the chosen reference checkout policy for one task item to the documents web service.
 * PostPromptForReferencePolicyActionUowInput bundles the action, item, chosen
 * ReferenceRelationshipType, connection and cancellation token. The unit of work resolves the
 * documents service address from the connection's directory and opens a DocumentsApi client with
 * the connection's identity and the core model's SSL validation setting. It then posts the policy
 * together with the item's instance, child and child task identifiers.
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
    public class PostPromptForReferencePolicyActionUowInput
    {
        public ActionInformation ActionInformation { get; }

        public ActionTaskItem Item { get; }

        public ReferenceRelationshipType ReferenceCheckoutPolicy { get; }

        public IClusterModel Connection { get; }

        public CancellationToken CancellationToken { get; }

        public PostPromptForReferencePolicyActionUowInput(
            ActionInformation actionInformation,
            ActionTaskItem item,
            ReferenceRelationshipType referenceCheckoutPolicy,
            IClusterModel connection,
            CancellationToken cancellationToken)
        {
            this.ActionInformation = actionInformation ?? throw new ArgumentNullException(nameof(actionInformation));
            this.Item = item ?? throw new ArgumentNullException(nameof(item));
            // The policy is stored as given, without the null check applied to the action, item
            // and connection beside it.
            this.ReferenceCheckoutPolicy = referenceCheckoutPolicy;
            this.Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            this.CancellationToken = cancellationToken;
        }
    }
    /// <summary>
    /// The reference policy prompt view model builds one of these in its Next command, passing the
    /// first of its items and the currently selected policy, and awaits Run.
    /// </summary>
    [IocType]
    class PostPromptForReferencePolicyActionUow
        : IPostPromptForReferencePolicyActionUow
        , IUnitOfWork
    {
        private readonly IPostPromptForReferencePolicyActionUowAggregateService _ioc;
        private readonly PostPromptForReferencePolicyActionUowInput _input;

        public PostPromptForReferencePolicyActionUow(
            IPostPromptForReferencePolicyActionUowAggregateService ioc,
            PostPromptForReferencePolicyActionUowInput input)
        {
            this._ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            this._input = input ?? throw new ArgumentNullException(nameof(input));
        }

        /// <summary>
        /// No response body is read back; the returned task completes once the post finishes or
        /// faults.
        /// </summary>
        public async Task Run()
        {
            using (var documentApi = new DocumentsApi(
                await this._input.Connection.Directory().GetServiceAddress(DocumentsApi.WellKnownServiceName, this._input.CancellationToken),
                this._input.Connection.Identity(),
                this._ioc.CoreModel.Service().DisableSSLValidation))
                await documentApi.PostPromptForReferencePolicyAction(
                    this._input.Item.InstanceId,
                    this._input.Item.ChildId,
                    this._input.Item.ChildTaskId,
                    this._input.ReferenceCheckoutPolicy,
                    this._input.CancellationToken);
        }
    }
}
