/*
 * Removes a reference from one document to another on the server. Run resolves the documents
 * service address from the cluster connection's directory and creates a DocumentsApi client with
 * the connection identity and the core model's SSL-validation flag. It then calls DetachReference
 * with the parent and child ids held in the input. Nothing is returned, and failures surface as
 * exceptions from the awaited calls.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
    public class DetachDocumentReferenceUowInput
    {
        public long InstanceId { get; }

        public long DocumentId { get; }

        public long ChildDocumentId { get; set; }

        public Welvidex.Opentree.IClusterModel Connection { get; }

        public CancellationToken CancellationToken { get; }

        /// <summary>
        /// The parent id is stored as DocumentId, so Run passes it as the document whose reference
        /// to ChildDocumentId is detached. Only the connection is checked for null.
        /// </summary>
        public DetachDocumentReferenceUowInput(long instanceId, long parentDocumentId, long childDocumentId, Welvidex.Opentree.IClusterModel connection, CancellationToken cancellationToken)
        {
            this.InstanceId = instanceId;
            this.DocumentId = parentDocumentId;
            this.ChildDocumentId = childDocumentId;
            this.Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            this.CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class DetachDocumentReferenceUow : IDetachDocumentReferenceUow
    {
        private readonly IDetachDocumentReferenceUowAggregateService _ioc;
        private readonly DetachDocumentReferenceUowInput _input;

        public DetachDocumentReferenceUow(IDetachDocumentReferenceUowAggregateService ioc, DetachDocumentReferenceUowInput input)
        {
            this._ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            this._input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public async Task Run()
        {
            var documentsApiUri = await this._input.Connection.Directory().GetServiceAddress(DocumentsApi.WellKnownServiceName, this._input.CancellationToken);

            // The client lives until Run ends, so it is disposed only after DetachReference
            // completes or fails.
            using var api = new DocumentsApi(documentsApiUri, this._input.Connection.Identity(), this._ioc.CoreModel.Service().DisableSSLValidation);
            
            await api.DetachReference(this._input.InstanceId, this._input.DocumentId, this._input.ChildDocumentId, this._input.CancellationToken);
        }
    }
}
