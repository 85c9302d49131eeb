/*
 * Fetches the current state of a document keywords action for one task item. Run resolves the
 * documents API address through the connection's directory, opens a DocumentsApi client with the
 * connection's identity and the configured SSL setting, and requests the action data for the
 * item's InstanceId, ChildId and ChildTaskId. The response comes back unchanged. The view model's
 * Initialise uses it as the source of keyword groups.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Welvidex.Opentree.Desktop
{
    public class UpdateDocumentKeywordsActionGetUowInput
    {
        public ActionInformation ActionInformation { get; }

        public ActionTaskItem Item { get; }

        public IClusterModel Connection { get; }

        public CancellationToken CancellationToken { get; }

        public UpdateDocumentKeywordsActionGetUowInput(
            ActionInformation actionInformation,
            ActionTaskItem item,
            IClusterModel connection,
            CancellationToken cancellationToken)
        {
            ActionInformation = actionInformation ?? throw new ArgumentNullException(nameof(actionInformation));
            Item = item ?? throw new ArgumentNullException(nameof(item));
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    /// <summary>
    /// Read-only counterpart to the post and patch units. It changes nothing on the server.
    /// </summary>
    [IocType]
    internal class UpdateDocumentKeywordsActionGetUow : IUpdateDocumentKeywordsActionGetUow
    {
        private readonly IUpdateDocumentKeywordsActionGetUowAggregateService _ioc;

        private readonly UpdateDocumentKeywordsActionGetUowInput _input;

        public UpdateDocumentKeywordsActionGetUow(
            IUpdateDocumentKeywordsActionGetUowAggregateService ioc,
            UpdateDocumentKeywordsActionGetUowInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public async Task<Application.UpdateDocumentKeywordsActionGetResponse> Run()
        {
            // The directory lookup honours the cancellation token, so a cancelled dialog stops
            // before any client is created.
            var documentApiAddress = await _input.Connection.Directory().GetServiceAddress(DocumentsApi.WellKnownServiceName, _input.CancellationToken);

            using (var api = new DocumentsApi(documentApiAddress, _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation))
            {
                var response = await api.UpdateDocumentKeywordsActionGet(_input.Item.InstanceId,
                    _input.Item.ChildId, _input.Item.ChildTaskId, _input.CancellationToken);

                // The response is returned from inside the using block, so the client is disposed
                // only after the awaited call has completed.
                return response;
            }
        }
    }
}
