/*
 * Reports back to the documents HTTP API whether downloading a document to the client succeeded
 * for one child task item. The input object null-checks its references and carries the Successful
 * flag. Run looks up the documents service address from the connection's directory and opens a
 * DocumentsApi client with the connection's identity and the core SSL-validation setting. It then
 * posts the item's instance, child and child task ids together with that flag.
 */
using System;
using System.Threading;
using System.Threading.Tasks;


using Autofac.Extras.Bootstrap;


using Welvidex.Opentree.Desktop.Core.Service.Application;

using Welvidex.Opentree.Application;


namespace Welvidex.Opentree.Desktop
{
    public class PostDownloadDocumentToClientActionUowInput
    {
        public ActionInformation ActionInformation { get; }
        public ActionTaskItem Item { get; }

        /// <summary>
        /// Sent to the server as given; false is a valid value, so only the reference arguments are
        /// null-checked.
        /// </summary>
        public bool Successful { get; }

        public IClusterModel Connection { get; }
        public CancellationToken CancellationToken { get; }

        public PostDownloadDocumentToClientActionUowInput(ActionInformation actionInformation, ActionTaskItem item, bool successful, IClusterModel connection,  CancellationToken cancellationToken)
        {
            ActionInformation = actionInformation ?? throw new ArgumentNullException(nameof(actionInformation));
            Item = item ?? throw new ArgumentNullException(nameof(item));
            Successful = successful;
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class PostDownloadDocumentToClientActionUow :  IPostDownloadDocumentToClientActionUow
    {
        private readonly IPostDownloadDocumentToClientActionUowAggregateService _ioc;

        private readonly PostDownloadDocumentToClientActionUowInput _input;

        public PostDownloadDocumentToClientActionUow(IPostDownloadDocumentToClientActionUowAggregateService ioc, PostDownloadDocumentToClientActionUowInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }





        public async Task Run()
        {
            var documentApibase = await _input.Connection.Directory().GetServiceAddress(DocumentsApi.WellKnownServiceName, _input.CancellationToken);
            using (var documentApi = new DocumentsApi(documentApibase, _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation))
            {
                // The call is awaited inside the using block, so the client stays alive until the
                // post finishes; Run yields no response data.
                await documentApi.PostDownloadDocumentToClientAction(_input.Item.InstanceId, _input.Item.ChildId, _input.Item.ChildTaskId, _input.Successful, _input.CancellationToken);
            }
        }
    }
}
