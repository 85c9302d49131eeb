/*
 * Fetches the current state of an add-comment action for one task item. The input class validates
 * and carries the action information, the item, the cluster connection and a token. Run resolves
 * the documents service address through the connection's directory, builds a DocumentsApi client
 * with the connection identity and the core model's SSL validation setting, and returns the
 * server's AddCommentToDocumentActionGetResponse. The client is disposed once the awaited call
 * finishes or throws.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using JetBrains.Annotations;

namespace Welvidex.Opentree.Desktop
{
    public class GetAddCommentToDocumentActionUowInput {
        public ActionInformation ActionInformation {get;}
        public ActionTaskItem Item { get; }
        public IClusterModel Connection { get; }
        public CancellationToken CancellationToken { get; }
        
        public GetAddCommentToDocumentActionUowInput(ActionInformation actionInformation, ActionTaskItem item, IClusterModel connection, CancellationToken cancellationToken) {
            // The action information, item and connection must all be non-null. The token is a
            // value type and needs no check.
            ActionInformation = actionInformation ?? throw new ArgumentNullException(nameof(actionInformation));
            Item = item ?? throw new ArgumentNullException(nameof(item));
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    [IocType, UsedImplicitly]
    internal class GetAddCommentToDocumentActionUow : IGetAddCommentToDocumentActionUow {
        public GetAddCommentToDocumentActionUow(
            [NotNull] IGetAddCommentToDocumentActionUowAggregateService ioc,
            [NotNull] GetAddCommentToDocumentActionUowInput input) {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }
        
        public async Task<AddCommentToDocumentActionGetResponse> Run() {
            var   baseUri     = await _input.Connection.Directory().GetServiceAddress(DocumentsApi.WellKnownServiceName, _input.CancellationToken);
            using var documentApi = new DocumentsApi(
                baseUri,
                 _input.Connection.Identity(),
                 _ioc.CoreModel.Service().DisableSSLValidation);

            // The item is addressed by three ids: its instance, child and child task. The action
            // information stored in the input is not part of this call.
            return await documentApi.GetAddCommentToDocumentAction(_input.Item.InstanceId, _input.Item.ChildId, _input.Item.ChildTaskId, _input.CancellationToken);
        }
        
        private readonly IGetAddCommentToDocumentActionUowAggregateService _ioc;
        private readonly GetAddCommentToDocumentActionUowInput _input;
    }
}
