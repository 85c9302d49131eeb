/*
 * Expands one tree node through the remote view service and returns its response. The unit of work
 * looks up the view service address through the connection's directory. It opens a ViewApi client
 * with the connection identity and the core SSL-validation setting. It then sends a request built
 * from the node's type and disposes the client whether the call succeeds or fails.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

using Autofac.Extras.Bootstrap;

using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using Welvidex.Opentree.WebApi;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    /// <summary>
    /// Input for one expansion. The tree node and connection must be non-null, while the view id
    /// and token are taken as given.
    /// </summary>
    public class ExpandTreeNodeUowInput
    {
        public Guid ViewId { get; }
        public ITreeNodeWithChildrenViewModel TreeNode { get; }
        public IClusterModel Connection { get; }
        public CancellationToken CancellationToken { get; }

        public ExpandTreeNodeUowInput(Guid viewId, ITreeNodeWithChildrenViewModel treeNode, IClusterModel connection, CancellationToken cancellationToken)
        {
            this.ViewId = viewId;
            this.TreeNode = treeNode ?? throw new ArgumentNullException(nameof(treeNode));
            this.Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            this.CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class ExpandTreeNodeUow : IExpandTreeNodeUow
    {
        private readonly IExpandTreeNodeUowAggregateService _ioc;
        private readonly ExpandTreeNodeUowInput _input;

        public ExpandTreeNodeUow(IExpandTreeNodeUowAggregateService ioc, ExpandTreeNodeUowInput input)
        {
            this._ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            this._input = input ?? throw new ArgumentNullException(nameof(input));
        }

        /// <summary>
        /// One token serves both the address lookup and the expand call. If the lookup throws, no
        /// client exists yet. Request building sits inside the try, so an unknown node type still
        /// disposes the client.
        /// </summary>
        public async Task<ExpandTreeNodeResponse> Run()
        {
            var viewApiUri = await _input.Connection.Directory().GetServiceAddress(ViewApi.WellKnownServiceName, _input.CancellationToken);
            var viewApi = new ViewApi(viewApiUri, _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation);
            try
            {
                var navigateResponse = await viewApi.ExpandTreeNode(_input.ViewId, GetExpandRequest(), _input.CancellationToken);
                return navigateResponse;
            }
            finally
            {
                viewApi?.Dispose();
            }
        }

        /// <summary>
        /// Folders send their instance and folder ids, instances send their Id as InstanceId, and
        /// the root sends an empty request. Checks run in order, so a node matching more than one
        /// interface takes the first match. Any other type throws UnknownNodeTypeException.
        /// </summary>
        private ExpandTreeNodeRequest GetExpandRequest()
        {
            if (_input.TreeNode is IFolderNode folderNode)
                return new ExpandTreeNodeRequest()
                {
                    InstanceId = folderNode.InstanceId,
                    FolderId = folderNode.Id
                };

            if (_input.TreeNode is IInstanceNode instanceNode)
                return new ExpandTreeNodeRequest()
                {
                    InstanceId = instanceNode.Id
                };

            if (_input.TreeNode is RootNode)
                return new ExpandTreeNodeRequest();

            throw new UnknownNodeTypeException();
        }
    }
}
