using System;
using System.Threading;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    /// <summary>
    /// Search folder page view model input parameter.
    /// </summary>
    internal class SearchFolderPageViewModelInput
    {
        /// <summary>
        /// Gets the context menu provider.
        /// </summary>
        public Welvidex.Opentree.Desktop.ExplorerControl.ContextMenu.IContextMenuProvider ContextMenuProvider { get; }

        /// <summary>
        /// Gets the view identifier.
        /// </summary>
        public Guid ViewId { get; }

        /// <summary>
        /// Gets the connection model.
        /// </summary>
        public IClusterModel Connection { get; }

        /// <summary>
        /// Gets the cancellation token.
        /// </summary>
        public CancellationToken CancellationToken { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="SearchFolderPageViewModelInput"/> class.
        /// </summary>
        /// <param name="contextMenuProvider">The context menu provider.</param>
        /// <param name="viewId">The view identifier.</param>
        /// <param name="connection">The connection model.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        public SearchFolderPageViewModelInput(Welvidex.Opentree.Desktop.ExplorerControl.ContextMenu.IContextMenuProvider contextMenuProvider, Guid viewId, IClusterModel connection, CancellationToken cancellationToken)
        {
            // An empty view id is rejected because the view id scopes every message this page
            // sends and receives.
            if (viewId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(viewId));
            }

            // All references are checked here so the page can use them without null checks.
            ContextMenuProvider = contextMenuProvider ?? throw new ArgumentNullException(nameof(contextMenuProvider));
            ViewId = viewId;
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            // The token is stored as given; a default token means the page's operations cannot be
            // cancelled.
            CancellationToken = cancellationToken;
        }
    }    
}
