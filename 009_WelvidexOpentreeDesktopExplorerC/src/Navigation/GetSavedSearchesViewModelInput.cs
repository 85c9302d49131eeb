/*
 * Holds the view id, cluster connection and cancellation token for loading a view's saved
 * searches. Its constructor rejects an empty view id or a null connection.
 */
using System;
using System.Threading;
using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    class GetSavedSearchesViewModelInput
    {
        public Guid ViewId { get; }
        public IClusterModel Connection { get; }
        public CancellationToken CancellationToken { get; }

        /// <summary>
        /// Both failures throw ArgumentNullException, and the view id is checked first.
        /// </summary>
        public GetSavedSearchesViewModelInput(Guid viewId, IClusterModel connection,  CancellationToken cancellationToken)
        {
            if (viewId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(viewId));
            }
            ViewId = viewId;
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }
}
