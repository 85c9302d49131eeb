/*
 * Fetches the current keyword state of a folder task item. The input needs action information, the
 * item and a connection, each checked for null, plus a cancellation token. Run resolves the folder
 * service address through the connection's directory and opens a FolderApi with the connection
 * identity and the core model's SSL validation setting. It returns the get response for the item's
 * instance, child and child task ids unchanged.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Welvidex.Opentree.Desktop
{
    public class UpdateFolderKeywordsActionGetUowInput
    {
        public ActionInformation ActionInformation { get; }
        public ActionTaskItem Item { get; }

        public IClusterModel Connection { get; }
        public CancellationToken CancellationToken { get; }
        
        public UpdateFolderKeywordsActionGetUowInput(ActionInformation actionInformation, ActionTaskItem item, IClusterModel connection, CancellationToken cancellationToken)
        {
            ActionInformation = actionInformation ?? throw new ArgumentNullException(nameof(actionInformation));
            Item = item ?? throw new ArgumentNullException(nameof(item));
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class UpdateFolderKeywordsActionGetUow : IUpdateFolderKeywordsActionGetUow
    {
        private readonly IUpdateFolderKeywordsActionGetUowAggregateService _ioc;
        private readonly UpdateFolderKeywordsActionGetUowInput _input;

        public UpdateFolderKeywordsActionGetUow(IUpdateFolderKeywordsActionGetUowAggregateService ioc,
            UpdateFolderKeywordsActionGetUowInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public async Task<UpdateFolderKeywordsActionGetResponse> Run()
        {
            var baseUri = await _input.Connection.Directory().GetServiceAddress(FolderApi.WellKnownServiceName, _input.CancellationToken);

            // The call is awaited inside the using block, so the api is disposed only after it
            // finishes, including when it throws or is cancelled.
            using (var api = new FolderApi(baseUri, _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation))
            {
                var response = await api.UpdateFolderKeywordsActionGet(_input.Item.InstanceId, _input.Item.ChildId, _input.Item.ChildTaskId, _input.CancellationToken);

                return response;
            }
        }
    }
}
