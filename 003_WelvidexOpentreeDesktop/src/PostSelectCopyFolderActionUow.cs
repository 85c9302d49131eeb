/*
 * Tells the folder service which folder was chosen as the copy source. The input class holds the
 * action information, task item, chosen child folder id, connection and cancellation token. Run
 * resolves the folder service address through the connection's directory, opens a FolderApi with
 * the connection's identity and the core model's SSL setting, and posts the selection for the
 * item's instance, child and child task ids.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using System;
using System.Threading.Tasks;


namespace Welvidex.Opentree.Desktop
{
    internal class PostSelectCopyFolderActionUowInput
    {
        public ActionInformation ActionInformation { get; }
        public ActionTaskItem Item { get; }
        /// <summary>
        /// The folder id is a long and is not checked here, so any value, including zero or a
        /// negative one, is passed to the service.
        /// </summary>
        public long ChildFolderId { get; }
        public IClusterModel Connection { get; }
        public System.Threading.CancellationToken CancellationToken { get; }

        public PostSelectCopyFolderActionUowInput(ActionInformation actionInformation, ActionTaskItem item, long childFolderId,
            IClusterModel connection, System.Threading.CancellationToken cancellationToken)
        {
            ActionInformation = actionInformation ?? throw new ArgumentNullException(nameof(actionInformation));
            Item = item ?? throw new ArgumentNullException(nameof(item));
            ChildFolderId = childFolderId;
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class PostSelectCopyFolderActionUow : IPostSelectCopyFolderActionUow
    {
        private readonly IPostSelectCopyFolderActionUowAggregateService _ioc;
        private readonly PostSelectCopyFolderActionUowInput _input;


        /// <summary>
        /// The constructor takes the input before the aggregate service, the reverse order of the
        /// sibling units of work.
        /// </summary>
        public PostSelectCopyFolderActionUow(PostSelectCopyFolderActionUowInput input, IPostSelectCopyFolderActionUowAggregateService ioc)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public async Task Run()
        {
            var folderServiceUri = await _input.Connection.Directory().GetServiceAddress(FolderApi.WellKnownServiceName, _input.CancellationToken);
            // The using declaration disposes the client once the post completes or fails.
            using var folderApi = new FolderApi(folderServiceUri, _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation);
            // The service returns nothing here; a failure shows up as an exception from the
            // awaited call.
            await folderApi.SelectCopyFolder(_input.Item.InstanceId, _input.Item.ChildId, _input.Item.ChildTaskId, _input.ChildFolderId, _input.CancellationToken);
        }

    }
}
