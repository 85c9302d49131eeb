/*
 * Adds one keyword value to the document behind a workflow task and returns the id the server
 * reports for it. The input holds a keyword id plus either a predefined value id or a free-text
 * value. Run resolves the documents service address, opens a DocumentsApi client with the
 * connection identity, and builds a one-entry patch request. It sends that request for the item's
 * instance, child and child-task ids.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Welvidex.Opentree.Desktop.Core
{
    public class UpdateDocumentKeywordsActionAddPatchUowInput
    {
        public ActionInformation ActionInformation { get; }
        public ActionTaskItem Item { get; }
        public long KeywordId { get; }
        public long DefinedKeywordValueId { get; }
        public string Value { get; }
        public IClusterModel Connection { get; }
        public CancellationToken CancellationToken { get; }

        /// <summary>
        /// Only actionInformation, item and connection are null-checked. value may be null, and
        /// neither keywordId nor definedKeywordValueId is range-checked here.
        /// </summary>
        public UpdateDocumentKeywordsActionAddPatchUowInput(
            ActionInformation actionInformation,
            ActionTaskItem item,
            long keywordId,
            long definedKeywordValueId,
            string value,
            IClusterModel connection,
            CancellationToken cancellationToken)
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
    internal class UpdateDocumentKeywordsActionAddPatchUow : IUpdateDocumentKeywordsActionAddPatchUow
    {
        private readonly IUpdateDocumentKeywordsActionAddPatchUowAggregateService _ioc;
        private readonly UpdateDocumentKeywordsActionAddPatchUowInput _input;

        public UpdateDocumentKeywordsActionAddPatchUow(
            IUpdateDocumentKeywordsActionAddPatchUowAggregateService ioc,
            UpdateDocumentKeywordsActionAddPatchUowInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        #region IUnitOfWork<long> Implementation
        public async Task<long> Run()
        {
            var directory    = _input.Connection.Directory();
            var identity     = _input.Connection.Identity();

            var documentApiAddress = await directory.GetServiceAddress(DocumentsApi.WellKnownServiceName, _input.CancellationToken);

            using var api = new DocumentsApi(
                documentApiAddress,
                identity,
                _ioc.CoreModel.Service().DisableSSLValidation);

            var patchRequest = new UpdateDocumentKeywordsActionPatchRequest();
            // -1 selects free-text mode. With KeywordId 7 and DefinedKeywordValueId 42, the entry
            // (7, 42) is added and Value is ignored. With KeywordId 7, DefinedKeywordValueId -1
            // and Value "abc", the entry (7, "abc") is added. Every other id, including 0, is
            // treated as a predefined value id.
            if (_input.DefinedKeywordValueId != -1L)
            {
                patchRequest.Add(_input.KeywordId, _input.DefinedKeywordValueId);
            }
            else
            {
                patchRequest.Add(_input.KeywordId, _input.Value);
            }
            var response = await api.UpdateDocumentKeywordsActionPatch(_input.Item.InstanceId, _input.Item.ChildId, _input.Item.ChildTaskId, patchRequest, _input.CancellationToken);
            // Errors from the lookup or the patch are not caught and propagate to the caller.
            return response.KeywordValueId;
        }
        #endregion
    }
}
