/*
 * Fetches the client-side check-in details for one action task item. Run finds the documents
 * service address through the connection's directory. It then opens a DocumentsApi client with the
 * connection's identity and the core service's SSL-validation setting, and queries by the item's
 * instance, child and child-task ids. The input class rejects null references when it is built.
 */
using Autofac.Extras.Bootstrap;

using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using Welvidex.Opentree.WebApi;

using System;
using System.Threading;
using System.Threading.Tasks;

namespace Welvidex.Opentree.Desktop
{
    public class GetDocumentCheckinClientsideDetailsActionUowInput
    {
        public ActionInformation ActionInformation { get; }

        public ActionTaskItem Item { get; }

        public IClusterModel Connection { get; }

        public CancellationToken CancellationToken { get; }


        /// <summary>
        /// Throws ArgumentNullException for any null reference argument; the token is a struct, and
        /// a default token never cancels.
        /// </summary>
        public GetDocumentCheckinClientsideDetailsActionUowInput(ActionInformation actionInformation, ActionTaskItem item, IClusterModel connection, CancellationToken cancellationToken)
        {
            ActionInformation = actionInformation ?? throw new ArgumentNullException(nameof(actionInformation));
            Item = item ?? throw new ArgumentNullException(nameof(item));
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class GetDocumentCheckinClientsideDetailsActionUow : IGetDocumentCheckinClientsideDetailsActionUow
    {
        private readonly IGetDocumentCheckinClientsideDetailsActionUowAggregateService _ioc;
        private readonly GetDocumentCheckinClientsideDetailsActionUowInput _input;


        public GetDocumentCheckinClientsideDetailsActionUow(IGetDocumentCheckinClientsideDetailsActionUowAggregateService ioc, GetDocumentCheckinClientsideDetailsActionUowInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }


        public async Task<GetDocumentCheckinClientsideDetailsActionResponse> Run()
        {
            // ConfigureAwait(true) resumes on the captured context, as does the call below.
            var documentsUrl = await _input.Connection.Directory().GetServiceAddress(DocumentsApi.WellKnownServiceName, _input.CancellationToken).ConfigureAwait(true);

            // The using declaration disposes the client when Run returns, after the response has
            // been awaited.
            using var documentApi = new DocumentsApi(documentsUrl, _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation);

            // The response is returned as received, and failures from the lookup or the call reach
            // the caller.
            var result = await documentApi.GetDocumentCheckinClientsideDetailsAction(_input.Item.InstanceId, _input.Item.ChildId, _input.Item.ChildTaskId, _input.CancellationToken).ConfigureAwait(true);

            return result;
        }
    }
}
