/*
 * Groups the context-menu provider, cluster connection and cancellation token that the explorer
 * view model passes to its children; a null provider or connection throws.
 */
using System;
using System.Threading;
using Welvidex.Opentree.Desktop.ExplorerControl.ContextMenu;

namespace Welvidex.Opentree.Desktop.ExplorerControl
{
    public class ExplorerViewModelInput
    {
        public IContextMenuProvider ContextMenuProvider { get; }
        public IClusterModel Connection { get; }
        public CancellationToken CancellationToken { get; }

        public ExplorerViewModelInput(IContextMenuProvider contextMenuProvider, IClusterModel connection, CancellationToken cancellationToken)
        {
            ContextMenuProvider = contextMenuProvider ?? throw new ArgumentNullException(nameof(contextMenuProvider));
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            // The token is a struct, so it needs no null check; CancellationToken.None is
            // accepted.
            CancellationToken = cancellationToken;
        }
    }
}
