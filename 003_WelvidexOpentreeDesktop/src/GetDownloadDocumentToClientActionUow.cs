/*
 * Fetches the server's download-document-to-client action for one child task item over the
 * documents HTTP API, as a unit of work built from a validated input object. Run resolves the
 * documents service address from the connection's directory. It then opens a DocumentsApi client
 * with the connection's identity and the core SSL-validation setting, and requests the action by
 * the item's instance, child and child task ids.
 */
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;


using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core.Service.Application;

using Welvidex.Opentree.Application;



namespace Welvidex.Opentree.Desktop
{
    public class GetDownloadDocumentToClientActionUowInput
    {
        public ActionInformation ActionInformation { get; }
        public ActionTaskItem Item { get; }

        public IClusterModel Connection { get; }
        public CancellationToken CancellationToken { get; }

        /// <summary>
        /// Every reference argument is required. The cancellation token is a struct and is stored
        /// as given, so a default token leaves the calls uncancellable.
        /// </summary>
        public GetDownloadDocumentToClientActionUowInput(ActionInformation actionInformation, ActionTaskItem item, IClusterModel connection, CancellationToken cancellationToken)
        {
            ActionInformation = actionInformation ?? throw new ArgumentNullException(nameof(actionInformation));
            Item = item ?? throw new ArgumentNullException(nameof(item));
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class GetDownloadDocumentToClientActionUow : IGetDownloadDocumentToClientActionUow
    {
        private readonly IGetDownloadDocumentToClientActionUowAggregateService _ioc;

        private readonly GetDownloadDocumentToClientActionUowInput _input;

        public GetDownloadDocumentToClientActionUow(IGetDownloadDocumentToClientActionUowAggregateService ioc, GetDownloadDocumentToClientActionUowInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public async Task<DownloadDocumentToClientActionGetResponse> Run()
        {
            var documentApibase = await _input.Connection.Directory().GetServiceAddress(DocumentsApi.WellKnownServiceName, _input.CancellationToken);
            // The client is disposed when the using block ends, which is only after the awaited
            // request has completed, because the return awaits inside the block.
            using (var documentApi = new DocumentsApi(documentApibase, _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation))
            {
                return await documentApi.GetDownloadDocumentToClientAction(_input.Item.InstanceId, _input.Item.ChildId, _input.Item.ChildTaskId, _input.CancellationToken);
            }
        }
    }



}
