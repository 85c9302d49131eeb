/*
 * Removes one keyword value through the documents service. Run asks the connection's directory for
 * the documents API address, opens a DocumentsApi client with the connection's identity, and
 * builds a patch request holding a single Delete entry for KeywordValueId. It then sends the patch
 * for the item's InstanceId, ChildId and ChildTaskId. The client is disposed when the using block
 * ends, whether the call succeeds or throws.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Welvidex.Opentree.Desktop
{
    public class UpdateDocumentKeywordsActionDeletePatchUowInput
    {
        public ActionInformation ActionInformation { get; }

        public ActionTaskItem Item { get; }

        public long KeywordValueId { get; }

        public IClusterModel Connection { get; }

        public CancellationToken CancellationToken { get; }

        public UpdateDocumentKeywordsActionDeletePatchUowInput(
            ActionInformation actionInformation,
            ActionTaskItem item,
            long keywordValueId,
            IClusterModel connection,
            CancellationToken cancellationToken)
        {
            ActionInformation = actionInformation ?? throw new ArgumentNullException(nameof(actionInformation));
            Item = item ?? throw new ArgumentNullException(nameof(item));
            KeywordValueId = keywordValueId;
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    /// <summary>
    /// Resolved from the container with its input object. The view model's ValueDeleted callback
    /// builds a new one for each deletion.
    /// </summary>
    [IocType]
    internal class UpdateDocumentKeywordsActionDeletePatchUow : IUpdateDocumentKeywordsActionDeletePatchUow
    {
        private readonly IUpdateDocumentKeywordsActionDeletePatchUowAggregateService _ioc;

        private readonly UpdateDocumentKeywordsActionDeletePatchUowInput _input;

        public UpdateDocumentKeywordsActionDeletePatchUow(
            IUpdateDocumentKeywordsActionDeletePatchUowAggregateService ioc,
            UpdateDocumentKeywordsActionDeletePatchUowInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public async Task Run()
        {
            // The address is looked up again on every run. The same token cancels both the lookup
            // and the patch call.
            var documentApiAddress = await _input.Connection.Directory().GetServiceAddress(DocumentsApi.WellKnownServiceName, _input.CancellationToken);

            // The SSL validation setting comes from the core model's service settings, not from
            // the input.
            using (var api = new DocumentsApi(documentApiAddress, _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation))
            {
                var mod = new Application.UpdateDocumentKeywordsActionPatchRequest();
                // Each request carries exactly one delete, so removing several values takes
                // several runs.
                mod.Delete(_input.KeywordValueId);

                await api.UpdateDocumentKeywordsActionPatch(_input.Item.InstanceId,
                    _input.Item.ChildId, _input.Item.ChildTaskId, mod, _input.CancellationToken);
            }
        }
    }
}
