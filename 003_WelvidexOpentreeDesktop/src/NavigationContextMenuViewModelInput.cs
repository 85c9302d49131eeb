/*
 * Holds a read-only view identifier, cluster connection and cancellation token, checked in the
 * constructor so each instance has a non-empty identifier and non-null connection.
 */
namespace Welvidex.Opentree.Desktop
{
    public class NavigationContextMenuViewModelInput
    {
        public System.Guid ViewId { get; }
        public Welvidex.Opentree.IClusterModel Connection { get; }
        public System.Threading.CancellationToken CancellationToken { get; }

        public NavigationContextMenuViewModelInput(System.Guid viewId, Welvidex.Opentree.IClusterModel connection, System.Threading.CancellationToken cancellationToken)
        {
            // An all-zero Guid counts as missing and throws before any property is set.
            if (viewId == System.Guid.Empty)
            {
                throw new System.ArgumentNullException(nameof(viewId));
            }
            ViewId = viewId;
            Connection = connection ?? throw new System.ArgumentNullException(nameof(connection));
            // The token is stored unchecked, so CancellationToken.None is accepted.
            CancellationToken = cancellationToken;
        }


    }

}
