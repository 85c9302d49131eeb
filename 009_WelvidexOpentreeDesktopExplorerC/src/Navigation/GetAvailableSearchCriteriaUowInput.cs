/*
 * Holds the view id, cluster connection and cancellation token needed to ask for the search
 * criteria available for one view, and checks them once at construction.
 */
using System;
using System.Threading;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Core.Service.Application;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    public class GetAvailableSearchCriteriaUowInput
    {
        public Guid ViewId { get; }
        public IClusterModel Connection { get; }
        public CancellationToken CancellationToken { get; }

        public GetAvailableSearchCriteriaUowInput(Guid viewId, IClusterModel connection, CancellationToken cancellationToken)
        {
            // Guid.Empty counts as missing and raises ArgumentNullException rather than
            // ArgumentException.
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
