namespace Welvidex.Opentree.Desktop
{
    using Autofac.Extras.Bootstrap;
    using Desktop.Core;
    using Welvidex.Opentree.Application;
    using Welvidex.Opentree.Desktop.Common;
    using Welvidex.Opentree.Desktop.ExplorerControl.Navigation;
    using Serilog;
    using System;
    using System.Threading;


    /// <summary>
    /// Header for the organise group; it has no state of its own.
    /// </summary>
    internal class OrganiseRibbonGroupHeaderViewModel : AbstractViewModel, IRibbonGroupHeaderViewModel
    {
        public OrganiseRibbonGroupHeaderViewModel()
        {
        }
    }

    /// <summary>
    /// Parameters for building an organise ribbon group for one view.
    /// </summary>
    internal class OrganiseRibbonGroupViewModelInput
    {
        /// <summary>
        /// Initialises a new instance of the <see cref="OrganiseRibbonGroupViewModelInput"/> class.
        /// </summary>
        /// <param name="viewId">The view identifier.</param>
        /// <param name="connection">The connection.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        public OrganiseRibbonGroupViewModelInput(Guid viewId, IClusterModel connection, CancellationToken cancellationToken)
        {
            // An empty view id would scope messenger traffic to no real view, so it is rejected;
            // ArgumentNullException is used for it.
            if (viewId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(viewId));
            }

            ViewId = viewId;
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            // The token is stored as given and may be CancellationToken.None.
            CancellationToken = cancellationToken;
        }

        /// <summary>
        /// Gets the view identifier.
        /// </summary>
        public Guid ViewId { get; }

        /// <summary>
        /// Gets the connection.
        /// </summary>
        public IClusterModel Connection { get; }

        /// <summary>
        /// Gets the cancellation token.
        /// </summary>
        public CancellationToken CancellationToken { get; }
    }
}
