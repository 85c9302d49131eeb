/*
 * Changes an existing keyword value on a folder task item through a patch request. The input names
 * the value by KeywordValueId and carries either a defined value id or free text, along with the
 * connection and cancellation token. Run resolves the folder service address through the
 * connection's directory and opens a FolderApi with the connection identity and the core model's
 * SSL validation setting. It sends one update for the item's instance, child and child task ids
 * and, unlike the add unit, returns nothing.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Welvidex.Opentree.Desktop
{
    public class UpdateFolderKeywordsActionUpdatePatchUowInput
    {
        public ActionInformation ActionInformation { get; }
        public ActionTaskItem Item { get; }
        public long KeywordValueId { get; }
        public long DefinedKeywordValueId { get; }
        public string Value { get; }

        public IClusterModel Connection { get; }
        public CancellationToken CancellationToken { get; }
        
        /// <summary>
        /// ActionInformation, item and connection throw when null; the ids and Value are kept as
        /// given, so Value may be null when a defined value is used.
        /// </summary>
        public UpdateFolderKeywordsActionUpdatePatchUowInput(ActionInformation actionInformation, ActionTaskItem item, long keywordValueId, long definedKeywordValueId, string value,
            IClusterModel connection, CancellationToken cancellationToken)
        {
            ActionInformation = actionInformation ?? throw new ArgumentNullException(nameof(actionInformation));
            Item = item ?? throw new ArgumentNullException(nameof(item));
            KeywordValueId = keywordValueId;
            DefinedKeywordValueId = definedKeywordValueId;
            Value = value;
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class UpdateFolderKeywordsActionUpdatePatchUow : IUpdateFolderKeywordsActionUpdatePatchUow
    {
        private readonly IUpdateFolderKeywordsActionUpdatePatchUowAggregateService _ioc;
        private readonly UpdateFolderKeywordsActionUpdatePatchUowInput _input;

        public UpdateFolderKeywordsActionUpdatePatchUow(IUpdateFolderKeywordsActionUpdatePatchUowAggregateService ioc,
            UpdateFolderKeywordsActionUpdatePatchUowInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public async Task Run()
        {
            var baseUri = await _input.Connection.Directory().GetServiceAddress(FolderApi.WellKnownServiceName, _input.CancellationToken);

            using (var api = new FolderApi(baseUri, _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation))
            {
                var request = new UpdateFolderKeywordsActionPatchRequest();
                // -1 selects free text: (KeywordValueId 40, -1, "final") sets value 40 to the text
                // "final", while (40, 7, any text) points it at defined value 7 and ignores Value.
                if (_input.DefinedKeywordValueId != -1)
                {
                    request.Update(_input.KeywordValueId, _input.DefinedKeywordValueId);
                }
                else
                {
                    request.Update(_input.KeywordValueId, _input.Value);
                }

                await api.UpdateFolderKeywordsActionPatch(_input.Item.InstanceId, _input.Item.ChildId, _input.Item.ChildTaskId, request, _input.CancellationToken);
            }
        }
    }
}
