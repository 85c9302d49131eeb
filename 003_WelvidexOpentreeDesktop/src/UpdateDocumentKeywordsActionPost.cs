/*
 * Completes a document keywords action for one task item. Run resolves the documents API address
 * through the connection's directory, opens a DocumentsApi client with the connection's identity
 * and SSL setting, and posts a request to the item's InstanceId, ChildId and ChildTaskId.
 * Individual keyword edits are sent beforehand by the patch units. This post is what the view
 * model's Next command sends once every mandatory keyword is set.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Welvidex.Opentree.Desktop
{
    public class UpdateDocumentKeywordsActionPostUowInput
    {
        public ActionInformation ActionInformation { get; }

        public ActionTaskItem Item { get; }

        public IClusterModel Connection { get; }

        public CancellationToken CancellationToken { get; }

        public UpdateDocumentKeywordsActionPostUowInput(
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
    /// Holds no state beyond its input, so each run is independent of any earlier one.
    /// </summary>
    [IocType]
    internal class UpdateDocumentKeywordsActionPostUow : IUpdateDocumentKeywordsActionPostUow
    {
        private readonly IUpdateDocumentKeywordsActionPostUowAggregateService _ioc;

        private readonly UpdateDocumentKeywordsActionPostUowInput _input;

        public UpdateDocumentKeywordsActionPostUow(
            IUpdateDocumentKeywordsActionPostUowAggregateService ioc,
            UpdateDocumentKeywordsActionPostUowInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public async Task Run()
        {
            var documentApiAddress = await _input.Connection.Directory().GetServiceAddress(DocumentsApi.WellKnownServiceName, _input.CancellationToken);

            using (var api = new DocumentsApi(documentApiAddress, _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation))
            {
                // The request is created and sent with no values set. Only the target ids in the
                // call identify what is being completed.
                var mod = new Application.UpdateDocumentKeywordsActionPostRequest();

                await api.UpdateDocumentKeywordsActionPost(_input.Item.InstanceId,
                    _input.Item.ChildId, _input.Item.ChildTaskId, mod, _input.CancellationToken);
            }
        }
    }
}
