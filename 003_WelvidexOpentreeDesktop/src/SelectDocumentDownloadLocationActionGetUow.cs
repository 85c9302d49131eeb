/*
 * Fetches from the documents service the download-location selection action for one child task.
 * The input class rejects null action information, item or connection. Run looks up the documents
 * service address through the connection's directory, builds a DocumentsApi client with the
 * connection's identity and the SSL-validation setting, and then requests the action by the item's
 * instance, child and child-task ids. The response is returned to the caller, and the client is
 * disposed afterwards.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Welvidex.Opentree.Desktop
{
    class SelectDocumentDownloadLocationActionGetUowInput
    {
        public ActionInformation ActionInformation { get; }
        public ActionTaskItem Item { get; }
        public IClusterModel Connection { get; }
        public CancellationToken CancellationToken { get; }

        /// <summary>
        /// The cancellation token is stored as given and is used for both the address lookup and
        /// the request.
        /// </summary>
        public SelectDocumentDownloadLocationActionGetUowInput(ActionInformation actionInformation, ActionTaskItem item, IClusterModel connection, CancellationToken cancellationToken)
        {
            ActionInformation = actionInformation ?? throw new ArgumentNullException(nameof(actionInformation));
            Item = item ?? throw new ArgumentNullException(nameof(item));
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    class SelectDocumentDownloadLocationActionGetUow : ISelectDocumentDownloadLocationActionGetUow
    {
        private ISelectDocumentDownloadLocationActionGetUowAggregateService _ioc;
        private SelectDocumentDownloadLocationActionGetUowInput _input;

        /// <summary>
        /// Unlike the other units of work, this one takes the input first and the aggregate service
        /// second.
        /// </summary>
        public SelectDocumentDownloadLocationActionGetUow(SelectDocumentDownloadLocationActionGetUowInput input, ISelectDocumentDownloadLocationActionGetUowAggregateService ioc)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        /// <inheritdoc />
        public async Task<SelectDocumentDownloadLocationActionGetResponse> Run()
        {
            using var api = new DocumentsApi(await _input.Connection.Directory().GetServiceAddress(DocumentsApi.WellKnownServiceName, _input.CancellationToken),_input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation);
            // ActionInformation is not part of the request; only the item ids identify the child
            // task.
            return await api.GetSelectDocumentDownloadLocationAction(_input.Item.InstanceId, _input.Item.ChildId, _input.Item.ChildTaskId, _input.CancellationToken);
        }
    }
}
