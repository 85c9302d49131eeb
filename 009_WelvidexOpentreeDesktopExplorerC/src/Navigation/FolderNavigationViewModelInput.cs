/*
 * Bundles the inputs a folder navigation view model needs: a context menu provider, a view id, a
 * cluster connection and a cancellation token. The constructor rejects null references and an
 * empty view id; the token is stored as given.
 */
namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using Welvidex.Opentree.Desktop.ExplorerControl.ContextMenu;
    using System;
    using System.Threading;

    internal class FolderNavigationViewModelInput
    {
        public IContextMenuProvider ContextMenuProvider { get; }
        public Guid ViewId { get; }
        public IClusterModel Connection { get; }
        public CancellationToken CancellationToken { get; }

        public FolderNavigationViewModelInput( IContextMenuProvider contextMenuProvider, Guid viewId, IClusterModel connection, CancellationToken cancellationToken)
        {
            // An empty Guid counts as a missing view id, so it is reported as a null argument.
            if (viewId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(viewId));
            }
            ContextMenuProvider = contextMenuProvider ?? throw new ArgumentNullException(nameof(contextMenuProvider));
            ViewId = viewId;
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }
}
