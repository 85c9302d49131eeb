/*
 * Constructor arguments for a keyword criterion: the owning container, a view id, the keyword id,
 * the cluster connection and a cancellation token, each checked on construction except the token.
 */
using Welvidex.Opentree.Desktop.Common;
using System;
using System.Threading;
using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    public class KeywordCriteriaItemViewModelInput
    {
        public ICriteriaContainerViewModel Container { get; }

        public Guid ViewId { get; }

        public long KeywordId { get; }

        public IClusterModel Connection { get; }

        public CancellationToken CancellationToken { get; }

        public KeywordCriteriaItemViewModelInput(ICriteriaContainerViewModel container, Guid viewId, long keywordId, IClusterModel connection, CancellationToken cancellationToken)
        {
            if (viewId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(viewId));
            }

            // A keyword id of 0 throws ArgumentNullException naming KeywordId; negative and other
            // nonzero ids are accepted.
            if (keywordId == 0)
            {
                throw new ArgumentNullException(nameof(KeywordId));
            }

            Container = container ?? throw new ArgumentNullException(nameof(container));
            ViewId = viewId;
            KeywordId = keywordId;
            Connection = connection ?? throw new System.ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }
}
