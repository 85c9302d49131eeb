/*
 * Posts the keyword action of a folder task item. The input holds action information, the item and
 * the connection, all required, plus a cancellation token. Run resolves the folder service address
 * from the connection's directory and creates a FolderApi with the connection identity and the
 * core model's SSL validation setting. It then sends a post for the item's instance, child and
 * child task ids. Nothing is caught here, so exceptions from the lookup or the post reach the
 * caller.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Core.Service.Application;

namespace Welvidex.Opentree.Desktop
{
    public class UpdateFolderKeywordsActionPostUowInput
    {
        public ActionInformation ActionInformation { get; }
        public ActionTaskItem Item { get; }

        public IClusterModel Connection { get; }
        public CancellationToken CancellationToken { get; }

        public UpdateFolderKeywordsActionPostUowInput(ActionInformation actionInformation, ActionTaskItem item,
            IClusterModel connection, CancellationToken cancellationToken)
        {
            ActionInformation = actionInformation ?? throw new ArgumentNullException(nameof(actionInformation));
            Item = item ?? throw new ArgumentNullException(nameof(item));
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class UpdateFolderKeywordsActionPostUow : IUpdateFolderKeywordsActionPostUow
    {
        private readonly IUpdateFolderKeywordsActionPostUowAggregateService _ioc;
        private readonly UpdateFolderKeywordsActionPostUowInput _input;

        public UpdateFolderKeywordsActionPostUow(IUpdateFolderKeywordsActionPostUowAggregateService ioc,
            UpdateFolderKeywordsActionPostUowInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public async Task Run()
        {
            var baseUri = await _input.Connection.Directory().GetServiceAddress(FolderApi.WellKnownServiceName, _input.CancellationToken);

            using (var api = new FolderApi(baseUri, _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation))
            {
                // The request is sent as newly constructed, with nothing set on it here; the
                // item's ids in the call identify the target.
                var request = new UpdateFolderKeywordsActionPostRequest();

                await api.UpdateFolderKeywordsActionPost(_input.Item.InstanceId, _input.Item.ChildId, _input.Item.ChildTaskId, request, _input.CancellationToken);
            }
        }
    }
}
