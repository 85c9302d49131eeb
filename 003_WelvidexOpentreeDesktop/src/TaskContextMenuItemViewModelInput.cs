namespace Welvidex.Opentree.Desktop
{
    using System;
    using System.Collections.Generic;
    using System.Threading;

    using Welvidex.Opentree.Application;

    /// <summary>
    /// The input of a <see cref="TaskContextMenuItemViewModel"/>.
    /// </summary>
    public class TaskContextMenuItemViewModelInput
    {
        /// <summary>
        /// Gets the viable task.
        /// </summary>
        public ViableTaskDto ViableTask { get; }

        /// <summary>
        /// Gets the selected nodes.
        /// </summary>
        public IList<TaskItem> Items { get; }

        /// <summary>
        /// Gets the close context menu <see cref="Action"/>.
        /// </summary>
        public Action CloseContextMenu { get; }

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
        /// Initializes a new instance of the <see cref="TaskContextMenuItemViewModelInput"/> class.
        /// </summary>
        /// <param name="viableTask">The viable task.</param>
        /// <param name="items">The selected nodes.</param>
        /// <param name="closeContextMenu">The close context menu <see cref="Action"/>.</param>
        /// <param name="viewId">The view id.</param>
        /// <param name="connection">The connection.</param>
        /// <param name="cancellationToken">The <see cref="System.Threading.CancellationToken"/>.</param>
        public TaskContextMenuItemViewModelInput(
            ViableTaskDto viableTask,
            IList<TaskItem> items,
            Action closeContextMenu,
            Guid viewId,
            IClusterModel connection,
            CancellationToken cancellationToken)
        {
            // The view id is what the start-task message is addressed to, so an empty id is
            // rejected here rather than sending to no view; it raises ArgumentNullException even
            // though a Guid cannot be null.
            if (viewId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(viewId));
            }

            ViableTask = viableTask ?? throw new ArgumentNullException(nameof(viableTask));
            // An empty list is accepted; only null is rejected.
            Items = items ?? throw new ArgumentNullException(nameof(items));
            // Unlike the other references this may be null; the command invokes it with a
            // null-conditional call, so a menu with nothing to close still starts the task.
            CloseContextMenu = closeContextMenu;
            ViewId = viewId;
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            // Stored unchecked; a default token simply never cancels the start request.
            CancellationToken = cancellationToken;
        }
    }
}
