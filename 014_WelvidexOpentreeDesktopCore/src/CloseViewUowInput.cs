namespace Welvidex.Opentree.Desktop.Core
{
    using System;
    using System.Threading;

    /// <summary>Input containing values required to create CloseView unit of work instance.</summary>
    public class CloseViewUowInput
    {
        /// <summary>An instance of data required to create CloseView unit of work.</summary>
        /// <param name="viewId">The unique identifier of the view to be closed.</param>
        /// <param name="connection">Service connectivity information that will be utilised during the unit of work.</param>
        /// <param name="cancellationToken">Token with which to request cancellation.</param>
        public CloseViewUowInput(Guid viewId,  IClusterModel connection, CancellationToken cancellationToken)
        {
            // Guid.Empty is accepted here; only the connection is checked.
            this.ViewId = viewId;
            this.Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            // The same token governs both the address lookup and the close request.
            this.CancellationToken = cancellationToken;
        }

        /// <summary>Gets the unique identifier of the view.</summary>
        public Guid ViewId { get; }
        /// <summary>Gets service connectivity information that will be utilised during the unit of work.</summary>
        public IClusterModel Connection { get; }
        /// <summary>Gets token with which to request cancellation.</summary>
        public CancellationToken CancellationToken { get; }
    }
}
