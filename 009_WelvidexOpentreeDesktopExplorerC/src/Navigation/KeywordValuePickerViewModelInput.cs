/*
 * Bundles the view id, keyword id, cluster connection and cancellation token that a keyword value
 * picker needs, validating them on construction.
 */
namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using Autofac.Extras.Bootstrap;
    using Welvidex.Opentree.Application;
    using Welvidex.Opentree.Desktop.Common;
    using System;
    using System.Threading;
    using System.Windows.Threading;

    public class KeywordValuePickerViewModelInput
    {
        public Guid ViewId { get; }
        public long KeywordId { get; }
        public IClusterModel Connection { get; }
        public CancellationToken CancellationToken { get; }
        public KeywordValuePickerViewModelInput(Guid viewId, long keywordId, IClusterModel connection, CancellationToken cancellationToken)
        {
            if (viewId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(viewId));
            }
            // A keyword id of 0 is rejected with ArgumentNullException, like an empty view id or a
            // null connection. Negative ids are accepted.
            if (keywordId == default)
            {
                throw new ArgumentNullException(nameof(keywordId));
            }
            ViewId = viewId;
            KeywordId = keywordId;
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));

            CancellationToken = cancellationToken;
        }
    }
}
