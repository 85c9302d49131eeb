/*
 * Fetches the references of one document from the server. Run resolves the documents service
 * address through the cluster connection's directory and builds a DocumentsApi client with the
 * connection identity and the core model's SSL-validation flag. It returns the
 * GetDocumentReferencesResponse for the given instance and document ids unchanged.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
    public class GetDocumentReferencesUowInput
    {
        public long InstanceId { get; }

        public long DocumentId { get; }

        public Welvidex.Opentree.IClusterModel Connection { get; }

        public CancellationToken CancellationToken { get; }

        /// <summary>
        /// Only the connection is checked for null; the ids and the token are stored as given.
        /// </summary>
        public GetDocumentReferencesUowInput(long instanceId, long documentId, Welvidex.Opentree.IClusterModel connection, CancellationToken cancellationToken)
        {
            this.InstanceId = instanceId;
            this.DocumentId = documentId;
            this.Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            this.CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class GetDocumentReferencesUow : IGetDocumentReferencesUow
    {
        private readonly IGetDocumentReferencesUowAggregateService _ioc;
        private readonly GetDocumentReferencesUowInput _input;

        public GetDocumentReferencesUow(IGetDocumentReferencesUowAggregateService ioc, GetDocumentReferencesUowInput input)
        {
            this._ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            this._input = input ?? throw new ArgumentNullException(nameof(input));
        }

        /// <summary>
        /// Exceptions from the address lookup or the request propagate to the caller, and no retry
        /// or fallback is attempted here.
        /// </summary>
        public async Task<GetDocumentReferencesResponse> Run()
        {
            var documentsApiUri = await this._input.Connection.Directory().GetServiceAddress(DocumentsApi.WellKnownServiceName, this._input.CancellationToken);

            // The result is awaited inside Run, so the client is disposed only after GetReferences
            // has produced its response or thrown.
            using var api = new DocumentsApi(documentsApiUri, this._input.Connection.Identity(), this._ioc.CoreModel.Service().DisableSSLValidation);

            return await api.GetReferences(this._input.InstanceId, this._input.DocumentId, this._input.CancellationToken);
        }
    }
}
