/*
 * Posts the client-side state of the check-in files back to the documents service for one action
 * task item. Run finds the service address through the connection's directory, then opens a
 * DocumentsApi client with the connection identity and the core service's SSL-validation setting.
 * It sends Files together with the item's instance, child and child-task ids. Nothing is returned.
 */
using Autofac.Extras.Bootstrap;

using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using Welvidex.Opentree.WebApi;

using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Welvidex.Opentree.Desktop
{
    public class PostGetDocumentCheckinClientsideDetailsActionUowInput
    {
        /// <summary>
        /// Holds the caller's list reference; only null is rejected, so an empty list is sent as it
        /// is.
        /// </summary>
        public IList<DocumentClientsideStateDto> Files { get; }

        public ActionInformation ActionInformation { get; }

        public ActionTaskItem Item { get; }

        public IClusterModel Connection { get; }

        public CancellationToken CancellationToken { get; }


        /// <summary>
        /// Throws ArgumentNullException for any null reference argument; a default token never
        /// cancels.
        /// </summary>
        public PostGetDocumentCheckinClientsideDetailsActionUowInput(IList<DocumentClientsideStateDto> files, ActionInformation actionInformation, ActionTaskItem item, IClusterModel connection, CancellationToken cancellationToken)
        {
            Files = files ?? throw new ArgumentNullException(nameof(files));
            ActionInformation = actionInformation ?? throw new ArgumentNullException(nameof(actionInformation));
            Item = item ?? throw new ArgumentNullException(nameof(item));
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class PostGetDocumentCheckinClientsideDetailsActionUow : IPostGetDocumentCheckinClientsideDetailsActionUow
    {
        private readonly IPostGetDocumentCheckinClientsideDetailsActionUowAggregateService _ioc;
        private readonly PostGetDocumentCheckinClientsideDetailsActionUowInput _input;


        public PostGetDocumentCheckinClientsideDetailsActionUow(IPostGetDocumentCheckinClientsideDetailsActionUowAggregateService ioc, PostGetDocumentCheckinClientsideDetailsActionUowInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }


        public async Task Run()
        {
            // ConfigureAwait(true) resumes on the captured context for both awaits in Run.
            var documentsUrl = await _input.Connection.Directory().GetServiceAddress(DocumentsApi.WellKnownServiceName, _input.CancellationToken).ConfigureAwait(true);

            // The using declaration disposes the client when Run ends, after the post has been
            // awaited.
            using var documentApi = new DocumentsApi(documentsUrl, _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation);

            // Exceptions from the lookup or the post reach the caller through the returned Task.
            await documentApi.PostGetDocumentCheckinClientsideDetailsAction(_input.Files, _input.Item.InstanceId, _input.Item.ChildId, _input.Item.ChildTaskId, _input.CancellationToken).ConfigureAwait(true);
        }

    }
}
