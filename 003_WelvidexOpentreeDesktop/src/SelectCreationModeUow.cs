/*
 * Posts a chosen document creation mode for one child task to the folder service.
 * PostSelectCreationModeUowInput carries the action, the task item whose instance, child and child
 * task ids address the request, the mode, the cluster connection and a cancellation token. Run
 * resolves the folder service address from the connection's directory, opens a FolderApi with the
 * connection's identity and the configured SSL validation setting, and sends the mode.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop
{
    public class PostSelectCreationModeUowInput
    {
        public ActionInformation ActionInformation { get; }
        public ActionTaskItem Item { get; }
        public DocumentCreationModeDto CreationMode { get; }
        public IClusterModel Connection { get; }
        public CancellationToken CancellationToken { get; }

        public PostSelectCreationModeUowInput(ActionInformation actionInformation, ActionTaskItem item, DocumentCreationModeDto creationMode, IClusterModel connection, CancellationToken cancellationToken)
        {
            ActionInformation = actionInformation ?? throw new ArgumentNullException(nameof(actionInformation));
            Item = item ?? throw new ArgumentNullException(nameof(item));
            CreationMode = creationMode;
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class PostSelectCreationModeUow : IPostSelectCreationModeUow
    {
        private readonly IPostSelectCreationModeUowAggregateService _ioc;
        private readonly PostSelectCreationModeUowInput _input;

        public PostSelectCreationModeUow(IPostSelectCreationModeUowAggregateService ioc,
                                        PostSelectCreationModeUowInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public async Task Run()
        {
            var folderApiAddress = await _input.Connection.Directory().GetServiceAddress(FolderApi.WellKnownServiceName, _input.CancellationToken);

            // The using declaration disposes the client when Run finishes or fails. The request
            // returns no result, so success means completing without an exception.
            using var api = new FolderApi(folderApiAddress, _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation);
            await api.SelectCreationMode(_input.Item.InstanceId, _input.Item.ChildId, _input.Item.ChildTaskId, _input.CreationMode, _input.CancellationToken);
        }
    }
}
