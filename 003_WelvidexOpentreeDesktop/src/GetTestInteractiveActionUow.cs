/*
 * Reads the state of a test interactive action for one task item. The input class checks for null
 * and carries the action information, the item, the connection and a token. Run finds the
 * documents service address from the connection's directory, opens a DocumentsApi client with the
 * connection identity and the SSL validation setting from the core model, and returns the
 * TestInteractiveActionGetResponse. The using declaration disposes the client when Run exits,
 * whether it returns or throws.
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
    public class GetTestInteractiveActionUowInput {
        public ActionInformation ActionInformation {get;}
        public ActionTaskItem Item { get; }
        public IClusterModel Connection { get; }
        public CancellationToken CancellationToken { get; }
        
        public GetTestInteractiveActionUowInput(ActionInformation actionInformation, ActionTaskItem item, IClusterModel connection, CancellationToken cancellationToken) {
            // A null action information, item or connection fails here, before the unit of work is
            // built.
            ActionInformation = actionInformation ?? throw new ArgumentNullException(nameof(actionInformation));
            Item = item ?? throw new ArgumentNullException(nameof(item));
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    [IocType, UsedImplicitly]
    internal class GetTestInteractiveActionUow : IGetTestInteractiveActionUow {
        public GetTestInteractiveActionUow(
            [NotNull] IGetTestInteractiveActionUowAggregateService ioc,
            [NotNull] GetTestInteractiveActionUowInput input) {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }
        
        public async Task<TestInteractiveActionGetResponse> Run() {
            var   baseUri     = await _input.Connection.Directory().GetServiceAddress(DocumentsApi.WellKnownServiceName, _input.CancellationToken);
            using var documentApi = new DocumentsApi(
                baseUri,
                 _input.Connection.Identity(),
                 _ioc.CoreModel.Service().DisableSSLValidation);

            // Addresses the item by instance id, child id and child task id. Cancelling the token
            // applies to this call as well as to the address lookup above.
            return await documentApi.GetTestInteractiveAction(_input.Item.InstanceId, _input.Item.ChildId, _input.Item.ChildTaskId, _input.CancellationToken);
        }
        
        private readonly IGetTestInteractiveActionUowAggregateService _ioc;
        private readonly GetTestInteractiveActionUowInput _input;
    }
}
