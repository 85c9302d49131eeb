/*
 * Removes one existing keyword value from a folder task item. The input carries the item, the
 * keyword value id to delete, the connection and the cancellation token, and the constructor
 * rejects a null action information, item or connection. Run resolves the folder service address
 * from the connection's directory and opens a FolderApi with the connection identity and the core
 * model's SSL validation setting. It then sends a patch request holding a single delete for that
 * id and returns nothing.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Core.Service.Application;

namespace Welvidex.Opentree.Desktop
{
    public class UpdateFolderKeywordsActionDeletePatchUowInput
    {
        public ActionInformation ActionInformation { get; }
        public ActionTaskItem Item { get; }
        public long KeywordValueId { get; }

        public IClusterModel Connection { get; }
        public CancellationToken CancellationToken { get; }

        public UpdateFolderKeywordsActionDeletePatchUowInput(ActionInformation actionInformation, ActionTaskItem item, long keywordValueId,
            IClusterModel connection, CancellationToken cancellationToken)
        {
            ActionInformation = actionInformation ?? throw new ArgumentNullException(nameof(actionInformation));
            Item = item ?? throw new ArgumentNullException(nameof(item));
            KeywordValueId = keywordValueId;
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class UpdateFolderKeywordsActionDeletePatchUow : IUpdateFolderKeywordsActionDeletePatchUow
    {
        private readonly IUpdateFolderKeywordsActionDeletePatchUowAggregateService _ioc;
        private readonly UpdateFolderKeywordsActionDeletePatchUowInput _input;

        public UpdateFolderKeywordsActionDeletePatchUow(IUpdateFolderKeywordsActionDeletePatchUowAggregateService ioc,
            UpdateFolderKeywordsActionDeletePatchUowInput input)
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
                // The request holds exactly one Delete entry, keyed by KeywordValueId; the id is
                // not checked here, so zero or negative values are sent as given.
                request.Delete(_input.KeywordValueId);

                await api.UpdateFolderKeywordsActionPatch(_input.Item.InstanceId, _input.Item.ChildId, _input.Item.ChildTaskId, request, _input.CancellationToken);
            }
        }
    }
}
