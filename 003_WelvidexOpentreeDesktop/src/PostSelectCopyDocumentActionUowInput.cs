/*
 * Immutable argument bundle for the post-select copy document unit of work: it holds the action
 * context, the task item, a document id, the cluster connection and a cancellation token. The
 * constructor throws on a null reference argument. The id and the token are value types and are
 * stored as given, without any check.
 */
using System;
using System.Threading;

namespace Welvidex.Opentree.Desktop
{
    internal class PostSelectCopyDocumentActionUowInput
    {
        public ActionInformation ActionInformation { get; }

        public ActionTaskItem Item { get; }

        public long DocumentId { get; }

        public IClusterModel Connection { get; }

        public CancellationToken CancellationToken { get; }

        public PostSelectCopyDocumentActionUowInput(
            ActionInformation actionInformation,
            ActionTaskItem item,
            long documentId,
            IClusterModel connection,
            CancellationToken cancellationToken)
        {
            ActionInformation = actionInformation ?? throw new ArgumentNullException(nameof(actionInformation));
            Item = item ?? throw new ArgumentNullException(nameof(item));
            DocumentId = documentId;
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }
}
