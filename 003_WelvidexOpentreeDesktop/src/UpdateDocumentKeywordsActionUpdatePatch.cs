/*
 * Changes the value of one existing keyword value through the documents service. The input carries
 * either a predefined value id or a free-text value. Run resolves the documents API address, opens
 * a DocumentsApi client, and builds a patch request with one Update entry. It then sends the patch
 * for the item's InstanceId, ChildId and ChildTaskId. Which Update overload is used depends on
 * whether DefinedKeywordValueId is -1.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Welvidex.Opentree.Desktop
{
    public class UpdateDocumentKeywordsActionUpdatePatchUowInput
    {
        public ActionInformation ActionInformation { get; }

        public ActionTaskItem Item { get; }

        public long KeywordValueId { get; }

        /// <summary>
        /// The view model fills this from the callback's ParentKeywordValueId. A value of -1 means
        /// no predefined value was chosen.
        /// </summary>
        public long DefinedKeywordValueId { get; }

        public string Value { get; }

        public IClusterModel Connection { get; }

        public CancellationToken CancellationToken { get; }

        public UpdateDocumentKeywordsActionUpdatePatchUowInput(
            ActionInformation actionInformation,
            ActionTaskItem item,
            long keywordValueId,
            long definedKeywordValueId,
            string value,
            IClusterModel connection,
            CancellationToken cancellationToken)
        {
            ActionInformation = actionInformation ?? throw new ArgumentNullException(nameof(actionInformation));
            Item = item ?? throw new ArgumentNullException(nameof(item));
            KeywordValueId = keywordValueId;
            DefinedKeywordValueId = definedKeywordValueId;
            // Value is not checked for null, because the free-text branch is used only when
            // DefinedKeywordValueId is -1.
            Value = value;
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class UpdateDocumentKeywordsActionUpdatePatchUow : IUpdateDocumentKeywordsActionUpdatePatchUow
    {
        private readonly IUpdateDocumentKeywordsActionUpdatePatchUowAggregateService _ioc;

        private readonly UpdateDocumentKeywordsActionUpdatePatchUowInput _input;

        public UpdateDocumentKeywordsActionUpdatePatchUow(
            IUpdateDocumentKeywordsActionUpdatePatchUowAggregateService ioc,
            UpdateDocumentKeywordsActionUpdatePatchUowInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public async Task Run()
        {
            var documentApiAddress = await _input.Connection.Directory().GetServiceAddress(DocumentsApi.WellKnownServiceName, _input.CancellationToken);

            using (var api = new DocumentsApi(documentApiAddress, _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation))
            {
                var mod = new Application.UpdateDocumentKeywordsActionPatchRequest();

                // Example: with KeywordValueId 5 and DefinedKeywordValueId 42, the patch sets
                // value 5 to predefined value 42 and Value is ignored. With DefinedKeywordValueId
                // -1, it sets value 5 to the Value text instead.
                if (_input.DefinedKeywordValueId != -1)
                {
                    mod.Update(_input.KeywordValueId, _input.DefinedKeywordValueId);
                }
                else
                {
                    mod.Update(_input.KeywordValueId, _input.Value);
                }

                // Each run sends exactly one update, so every edit in the keywords editor produces
                // its own request.
                await api.UpdateDocumentKeywordsActionPatch(_input.Item.InstanceId,
                    _input.Item.ChildId, _input.Item.ChildTaskId, mod, _input.CancellationToken);
            }
        }
    }
}
