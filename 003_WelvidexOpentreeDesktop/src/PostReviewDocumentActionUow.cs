/*
 * Sends a reviewer's decision on one task item to the documents service.
 * PostReviewDocumentActionUowInput bundles the decision: accept or reject, markup, comment, and
 * the connection and cancellation token. PostReviewDocumentActionUow pairs that input with an
 * aggregate of services. Its Run method resolves the documents service address through the
 * connection, opens an API client and posts the decision, returning nothing on success.
 */
using Autofac.Extras.Bootstrap;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Welvidex.Opentree.Desktop
{
    public class PostReviewDocumentActionUowInput
    {
        public ActionInformation ActionInformation { get;}
        public ActionTaskItem Item { get; }
        public bool Accept { get; }
        public string Markup { get; }
        public string Comment { get;}
        public IClusterModel Connection { get; }
        public CancellationToken CancellationToken { get; }

        /// <summary>
        /// ActionInformation, item and connection throw ArgumentNullException when null, while
        /// markup and comment are stored unchecked, so either may reach the post as null.
        /// </summary>
        public PostReviewDocumentActionUowInput(ActionInformation actionInformation, ActionTaskItem item, bool accept, string markup, string comment, IClusterModel connection, CancellationToken cancellationToken)
        {
            ActionInformation = actionInformation ?? throw new ArgumentNullException(nameof(actionInformation));
            Item = item ?? throw new ArgumentNullException(nameof(item));
            Accept = accept;
            Markup = markup;
            Comment = comment;
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    class PostReviewDocumentActionUow : IPostReviewDocumentActionUow
    {
        private readonly IPostReviewDocumentActionUowAggregateService _ioc;
        private readonly PostReviewDocumentActionUowInput _input;

        public PostReviewDocumentActionUow(IPostReviewDocumentActionUowAggregateService ioc, PostReviewDocumentActionUowInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public async Task Run()
        {
            Uri address;
            // The address is looked up on each Run, under the documents API's well-known service
            // name, and the same token governs the lookup and the post.
            address = await _input.Connection.Directory().GetServiceAddress(Core.Service.Application.DocumentsApi.WellKnownServiceName, _input.CancellationToken);
            using Core.Service.Application.DocumentsApi documentApi = new Core.Service.Application.DocumentsApi(address, _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation);
            // The item's InstanceId, ChildId and ChildTaskId identify the action being answered;
            // the client is disposed only after this awaited post finishes.
            await documentApi.PostReviewDocumentAction(_input.Item.InstanceId, _input.Item.ChildId, _input.Item.ChildTaskId, _input.Accept, _input.Markup, _input.Comment, _input.CancellationToken);
        }
    }
}
