/*
 * Adds one keyword value to a folder task item through a patch request. The input class carries
 * the target item, the keyword id, and either a defined value id or free text, plus the connection
 * and cancellation token. Run looks up the folder service address through the connection's
 * directory and opens a FolderApi with the connection's identity and the core model's SSL
 * validation setting. It then sends the request for the item's instance, child and child task ids
 * and returns the keyword value id from the response.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Core.Service.Application;

namespace Welvidex.Opentree.Desktop
{
    public class UpdateFolderKeywordsActionAddPatchUowInput
    {
        public ActionInformation ActionInformation { get; }
        public ActionTaskItem Item { get; }
        public long KeywordId { get; }
        public long DefinedKeywordValueId { get; }
        public string Value { get; }

        public IClusterModel Connection { get; }
        public CancellationToken CancellationToken { get; }

        /// <summary>
        /// ActionInformation, item and connection are required; the ids and Value are stored as
        /// given, so Value may be null.
        /// </summary>
        public UpdateFolderKeywordsActionAddPatchUowInput(ActionInformation actionInformation, ActionTaskItem item, long keywordId, long definedKeywordValueId, string value,
            IClusterModel connection, CancellationToken cancellationToken)
        {
            ActionInformation = actionInformation ?? throw new ArgumentNullException(nameof(actionInformation));
            Item = item ?? throw new ArgumentNullException(nameof(item));
            KeywordId = keywordId;
            DefinedKeywordValueId = definedKeywordValueId;
            Value = value;
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class UpdateFolderKeywordsActionAddPatchUow : IUpdateFolderKeywordsActionAddPatchUow
    {
        private readonly IUpdateFolderKeywordsActionAddPatchUowAggregateService _ioc;
        private readonly UpdateFolderKeywordsActionAddPatchUowInput _input;

        public UpdateFolderKeywordsActionAddPatchUow(IUpdateFolderKeywordsActionAddPatchUowAggregateService ioc,
            UpdateFolderKeywordsActionAddPatchUowInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public async Task<long> Run()
        {
            var baseUri = await _input.Connection.Directory().GetServiceAddress(FolderApi.WellKnownServiceName, _input.CancellationToken);

            // The api is disposed when the block exits, after the response is read or when a call
            // throws.
            using (var api = new FolderApi(baseUri, _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation))
            {
                var request = new UpdateFolderKeywordsActionPatchRequest();

                // -1 in DefinedKeywordValueId selects free text: (KeywordId 5, -1, "draft") adds
                // the text "draft", while (5, 12, any text) adds defined value 12 and ignores
                // Value.
                if (_input.DefinedKeywordValueId != -1)
                {
                    request.Add(_input.KeywordId, _input.DefinedKeywordValueId);
                }
                else
                {
                    request.Add(_input.KeywordId, _input.Value);
                }

                var response = await api.UpdateFolderKeywordsActionPatch(_input.Item.InstanceId, _input.Item.ChildId, _input.Item.ChildTaskId, request, _input.CancellationToken);

                return response.KeywordValueId;
            }
        }
    }
}
