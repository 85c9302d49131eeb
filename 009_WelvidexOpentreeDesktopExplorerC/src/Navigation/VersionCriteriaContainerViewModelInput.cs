/*
 * Holds the immutable constructor arguments for a version criteria container: the conjunction,
 * view id, connection and cancellation token, checked once at construction.
 */
namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using System;
    using System.Threading;
    using Autofac.Extras.Bootstrap;
    using Welvidex.Opentree.Application;

    public class VersionCriteriaContainerViewModelInput
    {
        public IConjunctionViewModel Conjunction
        {
            get;
        }

        public Guid ViewId
        {
            get;
        }

        public IClusterModel Connection
        {
            get;
        }

        public CancellationToken CancellationToken
        {
            get;
        }

        public VersionCriteriaContainerViewModelInput(
            IConjunctionViewModel conjunction,
            Guid viewId,
            IClusterModel connection,
            CancellationToken cancellationToken
        )
        {
            // An empty view id is rejected with ArgumentNullException, as are a null conjunction
            // and a null connection below; the token is stored as given.
            if (viewId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(viewId));
            }

            this.Conjunction = conjunction ?? throw new ArgumentNullException(nameof(conjunction));
            this.ViewId = viewId;
            this.Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            this.CancellationToken = cancellationToken;
        }
    }
}
