/*
 * Sends a comment to the server as a patch on a test interactive action. The input class carries
 * the action information, the target item, the comment text, the connection and a token. Run
 * resolves the documents service address, opens a DocumentsApi client with the connection identity
 * and the core model's SSL validation setting, and patches the action for the item's three ids
 * with the comment. It returns nothing, so callers learn of failure only through an exception, and
 * the client is disposed when Run exits.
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
    public class PatchTestInteractiveActionUowInput{
        public ActionInformation ActionInformation {get;}
        public ActionTaskItem Item { get; }
        public string Comment { get; }
        public IClusterModel Connection { get; }
        public CancellationToken CancellationToken { get; }
        
        public PatchTestInteractiveActionUowInput(ActionInformation actionInformation, ActionTaskItem item, string comment, IClusterModel connection, CancellationToken cancellationToken) {
            ActionInformation = actionInformation ?? throw new ArgumentNullException(nameof(actionInformation));
            Item = item ?? throw new ArgumentNullException(nameof(item));
            // Unlike the other references, the comment is not checked, so null or empty text is
            // passed on to the server unchanged.
            Comment = comment;
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }
    
    [IocType, UsedImplicitly]
    internal class PatchTestInteractiveActionUow : IPatchTestInteractiveActionUow {
        public PatchTestInteractiveActionUow(
            [NotNull] IPatchTestInteractiveActionUowAggregateService ioc,
            [NotNull] PatchTestInteractiveActionUowInput input) {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }
        
        public async Task Run()
        {
            var   baseUri     = await _input.Connection.Directory().GetServiceAddress(DocumentsApi.WellKnownServiceName, _input.CancellationToken);
            using var documentApi = new DocumentsApi(
                baseUri,
                _input.Connection.Identity(),
                _ioc.CoreModel.Service().DisableSSLValidation);
            
            // Cancelling the token applies to both the address lookup and this patch, because the
            // same token is passed to each.
            await documentApi.PatchTestInteractiveAction(_input.Item.InstanceId, _input.Item.ChildId, _input.Item.ChildTaskId, _input.Comment, _input.CancellationToken);
        }

        private readonly IPatchTestInteractiveActionUowAggregateService _ioc;
        private readonly PatchTestInteractiveActionUowInput _input;
    }
}
