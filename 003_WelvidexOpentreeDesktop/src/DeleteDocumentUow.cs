/*
 * Deletes one document on the server. The input class bundles the instance and document ids with
 * the cluster connection and a cancellation token. Run looks up the documents service address in
 * the connection's directory, opens a DocumentsApi client with the connection identity and the
 * core model's SSL validation setting, and then issues the delete. Because of the using
 * declaration, the client is disposed when Run exits, whether the delete succeeds or throws.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using Serilog;

namespace Welvidex.Opentree.Desktop
{
    public class DeleteDocumentUowInput {
        public long InstanceId { get; }
        public long DocumentId { get; }
        public IClusterModel Connection { get; }
        public CancellationToken CancellationToken { get; }
        
        public DeleteDocumentUowInput(long instanceId, long documentId, IClusterModel connection, CancellationToken cancellationToken) {
            InstanceId = instanceId;
            DocumentId = documentId;
            // Only the connection is checked here. Both ids are accepted as given, including zero
            // or negative values.
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class DeleteDocumentUow : IDeleteDocumentUow {
        public DeleteDocumentUow(
            IDeleteDocumentUowAggregateService ioc,
            DeleteDocumentUowInput input
        ) {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public async Task Run() {
            // The address is looked up again on every run, and the lookup uses the same token as
            // the delete, so cancelling can stop either step.
            var baseUri     = await _input.Connection.Directory().GetServiceAddress(DocumentsApi.WellKnownServiceName, _input.CancellationToken);
            Log.Debug($"{this}: InstanceId: {_input.InstanceId} Id: {_input.DocumentId}");
            using var api = new DocumentsApi(
                baseUri,
                _input.Connection.Identity(),
                _ioc.CoreModel.Service().DisableSSLValidation);
            await api.Delete(_input.InstanceId, _input.DocumentId, _input.CancellationToken);
        }

        private readonly IDeleteDocumentUowAggregateService _ioc;
        private readonly DeleteDocumentUowInput _input;
    }
}
