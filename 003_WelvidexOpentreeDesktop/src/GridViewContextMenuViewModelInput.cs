namespace Welvidex.Opentree.Desktop
{
    using System;
    using System.Threading;

    /// <summary>
    /// The input of a <see cref="GridViewContextMenuViewModel"/>.
    /// </summary>
    public class GridViewContextMenuViewModelInput
    {
        /// <summary>
        /// Gets the view id.
        /// </summary>
        public Guid ViewId { get; }

        /// <summary>
        /// Gets the connection.
        /// </summary>
        public IClusterModel Connection { get; }

        /// <summary>
        /// Gets the <see cref="System.Threading.CancellationToken"/>.
        /// </summary>
        public CancellationToken CancellationToken { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="GridViewContextMenuViewModelInput"/> class.
        /// </summary>
        /// <param name="viewId">The view id.</param>
        /// <param name="connection">The connection.</param>
        /// <param name="cancellationToken">The <see cref="System.Threading.CancellationToken"/>.</param>
        public GridViewContextMenuViewModelInput(Guid viewId, IClusterModel connection, CancellationToken cancellationToken)
        {
            // Contexts built from this input address messages by view id, so an empty id is
            // rejected up front; the exception type is ArgumentNullException despite the value
            // being a Guid.
            if (viewId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(viewId));
            }

            ViewId = viewId;
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            // Not validated; a default token is accepted and never cancels.
            CancellationToken = cancellationToken;
        }
    }
}
