/*
 * Fetches a document's history from the server as one unit of work. Run first asks the
 * connection's directory for the service address registered under the folder API's well-known
 * name. It then opens a documents API client using the connection's identity and the core model's
 * SSL validation setting. Finally it returns that client's GetHistory result for the given
 * instance and document ids.
 */
using System;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Core.Service.Application;

namespace Welvidex.Opentree.Desktop
{
    public class GetDocumentHistoryUowInput
    {
        public long InstanceId { get; }
        public long DocumentId { get; }
        public IClusterModel Connection { get; }
        public System.Threading.CancellationToken CancellationToken { get; }

        public GetDocumentHistoryUowInput(long instanceId, long documentId, IClusterModel connection, System.Threading.CancellationToken cancellationToken)
        {
            this.InstanceId = instanceId;
            this.DocumentId = documentId;
            this.Connection = connection ?? throw new ArgumentNullException("connection");
            this.CancellationToken = cancellationToken;
        }
    }

    [IocType]
    class GetDocumentHistoryUow : IGetDocumentHistoryUow, IUnitOfWork<GetDocumentHistoryResponse>
    {
        private readonly IGetDocumentHistoryUowAggregateService _ioc;
        private readonly GetDocumentHistoryUowInput _input;

        public GetDocumentHistoryUow(IGetDocumentHistoryUowAggregateService ioc, GetDocumentHistoryUowInput input)
        {
            this._ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            this._input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public async Task<GetDocumentHistoryResponse> Run()
        {
            // The same cancellation token covers both the address lookup and the history request.
            var serviceUri = await this._input.Connection.Directory().GetServiceAddress(FolderApi.WellKnownServiceName, this._input.CancellationToken);
            // The using block disposes the client whether GetHistory returns or throws.
            using (var api = new DocumentsApi(serviceUri, this._input.Connection.Identity(), this._ioc.CoreModel.Service().DisableSSLValidation))
            {
                return await api.GetHistory(this._input.InstanceId, this._input.DocumentId, this._input.CancellationToken);
            }
        }
    }
}
