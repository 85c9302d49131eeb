/*
 * Fetches one document's keyword groups from the documents web API. Its input carries the ids, the
 * connection and a cancellation token. Run follows the same steps as GetDocumentDetailsUow: it
 * resolves the service address through the connection's directory, builds a DocumentsApi client
 * with the connection's identity and SSL setting, and awaits GetKeywords.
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
    public class GetDocumentKeywordsUowInput
    {
        public long InstanceId { get; }
        public long DocumentId { get; }
        public IClusterModel Connection { get; }
        public CancellationToken CancellationToken { get; }

        public GetDocumentKeywordsUowInput(long instanceId, long documentId, IClusterModel connection, CancellationToken cancellationToken)
        {
            InstanceId = instanceId;
            DocumentId = documentId;
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class GetDocumentKeywordsUow : IGetDocumentKeywordsUow
    {
        private readonly IGetDocumentKeywordsUowAggregateService _ioc;
        private readonly GetDocumentKeywordsUowInput _input;

        public GetDocumentKeywordsUow(IGetDocumentKeywordsUowAggregateService ioc, GetDocumentKeywordsUowInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public async Task<GetDocumentKeywordsResponse> Run()
        {
            // Resolved again on each Run by well-known service name; failures and cancellations
            // propagate to the caller.
            Uri serviceLocation = await _input.Connection.Directory().GetServiceAddress(DocumentsApi.WellKnownServiceName, _input.CancellationToken);

            var api = new DocumentsApi(serviceLocation, _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation);
            // The await is inside the using block, so the client stays open until the keywords
            // response arrives, and it is disposed even if the call throws.
            using (api)
            {
                return await api.GetKeywords(_input.InstanceId, _input.DocumentId, _input.CancellationToken);
            }
        }
    }
}
