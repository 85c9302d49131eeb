/*
 * Bundles the context menu provider, view id, connection and cancellation token that a grid view
 * model needs, checking them in the constructor; the properties are get-only, so they stay fixed
 * afterwards.
 */
using Welvidex.Opentree.Desktop.ExplorerControl.ContextMenu;
using System;
using System.Threading;

namespace Welvidex.Opentree.Desktop.ExplorerControl.GridView
{
	class GridViewModelInput
	{
        public IContextMenuProvider ContextMenuProvider { get; }

        public Guid ViewId { get; }

        public IClusterModel Connection { get; }

        public CancellationToken CancellationToken { get; }

		public GridViewModelInput(
            IContextMenuProvider contextMenuProvider,
			Guid viewId,
            IClusterModel connection,
			CancellationToken cancellationToken)
		{
            // Guid.Empty is rejected with ArgumentNullException, the same exception as the null
            // references below.
            if (viewId == Guid.Empty) { throw new ArgumentNullException(nameof(viewId)); }
            
            ContextMenuProvider = contextMenuProvider ?? throw new ArgumentNullException(nameof(contextMenuProvider));
            ViewId = viewId;
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
			CancellationToken = cancellationToken;
		}
	}
}
