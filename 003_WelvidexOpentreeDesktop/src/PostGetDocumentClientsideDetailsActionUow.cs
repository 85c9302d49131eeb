/*
 * Sends back to the documents service the client-side file states gathered for one child task. The
 * input class checks that the file list, action information, item and connection are non-null and
 * keeps them with the cancellation token. Run looks up the documents service address through the
 * connection's directory and opens a DocumentsApi client with the connection's identity and
 * SSL-validation setting. It posts the file list together with the item's instance, child and
 * child-task ids, and the client is disposed when Run returns.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Welvidex.Opentree.Desktop
{
    public class PostGetDocumentClientsideDetailsActionUowInput
    {
        /// <summary>
        /// Holds the caller's list reference itself, so later changes to that list before Run are
        /// included in the post.
        /// </summary>
        public List<DocumentClientsideStateDto> Files { get; }
        public ActionInformation ActionInformation { get; }
        public ActionTaskItem Item { get; }
        public IClusterModel Connection { get; }
        public CancellationToken CancellationToken { get; }

        public PostGetDocumentClientsideDetailsActionUowInput(List<DocumentClientsideStateDto> files, ActionInformation actionInformation, ActionTaskItem item, IClusterModel connection, CancellationToken cancellationToken)
        {
            Files = files ?? throw new ArgumentNullException(nameof(files));
            // Required here even though Run does not send it.
            ActionInformation = actionInformation ?? throw new ArgumentNullException(nameof(actionInformation));
            Item = item ?? throw new ArgumentNullException(nameof(item));
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    class PostGetDocumentClientsideDetailsActionUow : IPostGetDocumentClientsideDetailsActionUow
    {
        private readonly IPostGetDocumentClientsideDetailsActionUowAggregateService _ioc;
        private readonly PostGetDocumentClientsideDetailsActionUowInput _input;

        public PostGetDocumentClientsideDetailsActionUow(IPostGetDocumentClientsideDetailsActionUowAggregateService ioc, PostGetDocumentClientsideDetailsActionUowInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        /// <inheritdoc />
        public async Task Run()
        {
            using var documentApi = new DocumentsApi(await _input.Connection.Directory().GetServiceAddress(DocumentsApi.WellKnownServiceName, _input.CancellationToken), _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation);
            // The child task is identified only by the item's three ids; an empty list is still
            // posted.
            await documentApi.PostGetDocumentClientsideDetailsAction(_input.Files, _input.Item.InstanceId, _input.Item.ChildId, _input.Item.ChildTaskId, _input.CancellationToken);
        }
    }
}
