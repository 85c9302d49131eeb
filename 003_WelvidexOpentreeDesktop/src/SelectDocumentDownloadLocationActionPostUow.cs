/*
 * Sends the local download path chosen by the user for one child task to the documents service.
 * The input class requires a non-blank path and non-null action information, item and connection.
 * Run looks up the documents service address through the connection's directory, builds a
 * DocumentsApi client with the connection's identity and the SSL-validation setting, and posts the
 * path with the item's instance, child and child-task ids. The client is disposed after the post.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Welvidex.Opentree.Desktop
{
    class SelectDocumentDownloadLocationActionPostUowInput
    {
        public ActionInformation ActionInformation { get; }
        public ActionTaskItem Item { get; }
        public IClusterModel Connection { get; }
        public string LocalPath { get; }
        public CancellationToken CancellationToken { get; }

        public SelectDocumentDownloadLocationActionPostUowInput(ActionInformation actionInformation, ActionTaskItem item, string localPath, IClusterModel connection, CancellationToken cancellationToken)
        {
            // Checked before the other arguments, so a null, empty or whitespace-only path throws
            // ArgumentNullException even when everything else is valid.
            if (string.IsNullOrWhiteSpace(localPath))
            {
                throw new ArgumentNullException(nameof(localPath));
            }

            ActionInformation = actionInformation ?? throw new ArgumentNullException(nameof(actionInformation));
            Item = item ?? throw new ArgumentNullException(nameof(item));
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            LocalPath = localPath;
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    class SelectDocumentDownloadLocationActionPostUow : ISelectDocumentDownloadLocationActionPostUow
    {
        private ISelectDocumentDownloadLocationActionPostUowAggregateService _ioc;
        private SelectDocumentDownloadLocationActionPostUowInput _input;

        /// <summary>
        /// Takes the input first and the aggregate service second, the same order as the matching
        /// get unit of work.
        /// </summary>
        public SelectDocumentDownloadLocationActionPostUow(SelectDocumentDownloadLocationActionPostUowInput input, ISelectDocumentDownloadLocationActionPostUowAggregateService ioc)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        /// <inheritdoc />
        public async Task Run()
        {
            using var api = new DocumentsApi(await _input.Connection.Directory().GetServiceAddress(DocumentsApi.WellKnownServiceName, _input.CancellationToken), _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation);
            // The path is sent exactly as given; no trimming or path checks happen here.
            await api.PostSelectDocumentDownloadLocationAction(_input.Item.InstanceId, _input.Item.ChildId, _input.Item.ChildTaskId, _input.LocalPath, _input.CancellationToken);
        }
    }
}
