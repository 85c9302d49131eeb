/*
 * Holds the immutable parameters for one paged view-content request: view, offset, page size,
 * connection and cancellation token.
 */
using System;
using System.Threading;

namespace Welvidex.Opentree.Desktop.ExplorerControl.GridView
{
    public class GetViewContentUowInput 
    {
        public Guid ViewId { get; }
        public int Offset { get; }
        public int PageSize { get; }
        public IClusterModel Connection { get; }
        public CancellationToken CancellationToken { get; }

        public GetViewContentUowInput(Guid viewId,
                                      int offset,
                                      int pageSize,
                                      IClusterModel connection,
                                      CancellationToken cancellationToken)
        {
            // An empty Guid is refused with ArgumentNullException, as is a null connection; offset
            // and page size are stored without range checks.
            if (viewId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(viewId));
            }

            ViewId = viewId;
            Offset = offset;
            PageSize = pageSize;

            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }
}
