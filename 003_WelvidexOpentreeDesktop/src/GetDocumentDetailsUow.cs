/*
 * Fetches one document's details from the documents web API. The input type carries the instance
 * and document ids, the cluster connection and a cancellation token. Run resolves the service
 * address through the connection's directory, opens a DocumentsApi client with the connection's
 * identity and the core SSL-validation setting, and returns the GetDetails response.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Core.Service.Application;

namespace Welvidex.Opentree.Desktop
{
    public class GetDocumentDetailsUowInput
    {
        public long InstanceId { get; }
        public long DocumentId { get; }
        public IClusterModel Connection { get; }
        public CancellationToken CancellationToken { get; }

        public GetDocumentDetailsUowInput(long instanceId, long documentId, IClusterModel connection, CancellationToken cancellationToken)
        {
            InstanceId = instanceId;
            DocumentId = documentId;
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class GetDocumentDetailsUow : IGetDocumentDetailsUow
    {
        private readonly IGetDocumentDetailsUowAggregateService _ioc;
        private readonly GetDocumentDetailsUowInput _input;

        public GetDocumentDetailsUow(IGetDocumentDetailsUowAggregateService ioc, GetDocumentDetailsUowInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public async Task<GetDocumentDetailsResponse> Run()
        {

            // The address is looked up on every Run by the API's well-known service name, and the
            // lookup can be cancelled through the input's token.
            Uri serviceLocation = await _input.Connection.Directory().GetServiceAddress(DocumentsApi.WellKnownServiceName, _input.CancellationToken);

            var api = new DocumentsApi(serviceLocation, _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation);
            // The client is disposed when the awaited call ends, whether it returns or throws,
            // because the await sits inside the using block.
            using (api)
            {
                return await api.GetDetails(_input.InstanceId, _input.DocumentId, _input.CancellationToken);
            }
        }
    }
}
