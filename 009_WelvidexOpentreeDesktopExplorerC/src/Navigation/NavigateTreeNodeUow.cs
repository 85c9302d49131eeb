/*
 * Navigates a view to a tree node through the remote view service and returns the response. The
 * input carries the view id, the node, the cluster connection and a token. Run resolves the
 * service address, opens a ViewApi client with the connection identity and the core SSL-validation
 * setting, and sends a request chosen by node type. It disposes the client afterwards.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

using Autofac.Extras.Bootstrap;

using Welvidex.Opentree.Application;
using Welvidex.Opentree.Core;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using Welvidex.Opentree.WebApi;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    public class NavigateTreeNodeUowInput
    {
        public Guid ViewId { get; }
        /// <summary>
        /// Typed as any tree node view model rather than one with children, so nodes such as sets
        /// can be navigated.
        /// </summary>
        public ITreeNodeViewModel TreeNode { get; }
        public IClusterModel Connection { get; }
        public CancellationToken CancellationToken { get; }

        public NavigateTreeNodeUowInput(Guid viewId, ITreeNodeViewModel treeNode, IClusterModel connection, CancellationToken cancellationToken)
        {
            this.ViewId = viewId;
            this.TreeNode = treeNode ?? throw new ArgumentNullException(nameof(treeNode));
            this.Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            this.CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class NavigateTreeNodeUow : INavigateTreeNodeUow
    {
        private readonly INavigateTreeNodeUowAggregateService _ioc;
        private readonly NavigateTreeNodeUowInput _input;

        public NavigateTreeNodeUow(INavigateTreeNodeUowAggregateService ioc, NavigateTreeNodeUowInput input)
        {
            this._ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            this._input = input ?? throw new ArgumentNullException(nameof(input));
        }

        /// <summary>
        /// The token is used for both the address lookup and NavigateTo. Request building happens
        /// inside the try, so an UnknownNodeTypeException still disposes the client.
        /// </summary>
        public async Task<NavigateToResponse> Run()
        {
            var viewApiUri = await _input.Connection.Directory().GetServiceAddress(ViewApi.WellKnownServiceName, _input.CancellationToken);
            var viewApi = new ViewApi(viewApiUri, _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation);
            try
            {
                var navigateResponse = await viewApi.NavigateTo(_input.ViewId, GetNavigateRequest(), _input.CancellationToken);
                return navigateResponse;
            }
            finally
            {
                viewApi?.Dispose();
            }
        }

        /// <summary>
        /// First match wins. A folder gives InstanceId and FolderId, an instance gives its Id as
        /// InstanceId, a set gives InstanceId and SetId, and the root gives an empty request. Any
        /// other node type throws UnknownNodeTypeException.
        /// </summary>
        private NavigateToRequest GetNavigateRequest()
        {
            if (_input.TreeNode is IFolderNode folderNode)
                return new NavigateToRequest()
                {
                    InstanceId = folderNode.InstanceId,
                    FolderId = folderNode.Id
                };

            if (_input.TreeNode is IInstanceNode instanceNode)
                return new NavigateToRequest()
                {
                    InstanceId = instanceNode.Id
                };

            if (_input.TreeNode is ISetNode setNode)
                return new NavigateToRequest()
                {
                    InstanceId = setNode.InstanceId,
                    SetId = setNode.Id
                };

            if (_input.TreeNode is RootNode)
                return new NavigateToRequest();

            throw new UnknownNodeTypeException();
        }
    }
}
