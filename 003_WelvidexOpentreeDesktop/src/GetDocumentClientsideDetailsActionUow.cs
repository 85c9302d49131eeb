/*
 * Fetches from the documents service the client-side details action for one child task. The input
 * bundles the action information, task item, connection and token, and rejects nulls. Run looks up
 * the documents service address through the connection's directory, then opens a DocumentsApi
 * client with the connection's identity and the configured SSL-validation setting. It requests the
 * details by the item's instance, child and child-task ids, and the client is disposed when Run
 * finishes.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// All reference arguments must be non-null; the cancellation token may be any value, including
    /// none.
    /// </summary>
    public class GetDocumentClientsideDetailsActionUowInput
    {
        public ActionInformation ActionInformation { get; }
        public ActionTaskItem Item { get; }
        public IClusterModel Connection { get; }
        public CancellationToken CancellationToken { get; }

        public GetDocumentClientsideDetailsActionUowInput(ActionInformation actionInformation, ActionTaskItem item, IClusterModel connection, CancellationToken cancellationToken)
        {
            ActionInformation = actionInformation ?? throw new ArgumentNullException(nameof(actionInformation));
            Item = item ?? throw new ArgumentNullException(nameof(item));
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    /// <summary>
    /// Each Run does a fresh address lookup and creates a new API client.
    /// </summary>
    [IocType]
    class GetDocumentClientsideDetailsActionUow : IGetDocumentClientsideDetailsActionUow
    {
        private readonly IGetDocumentClientsideDetailsActionUowAggregateService _ioc;
        private readonly GetDocumentClientsideDetailsActionUowInput _input;

        public GetDocumentClientsideDetailsActionUow(IGetDocumentClientsideDetailsActionUowAggregateService ioc, GetDocumentClientsideDetailsActionUowInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        /// <inheritdoc />
        public async Task<GetDocumentClientsideDetailsActionResponse> Run()
        {
            using var documentApi = new DocumentsApi(await _input.Connection.Directory().GetServiceAddress(DocumentsApi.WellKnownServiceName, _input.CancellationToken), _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation);
            // Only the three item ids are sent; ActionInformation is carried in the input but not
            // used by the request.
            return await documentApi.GetDocumentClientsideDetailsAction(_input.Item.InstanceId, _input.Item.ChildId, _input.Item.ChildTaskId, _input.CancellationToken);
        }
    }
}
