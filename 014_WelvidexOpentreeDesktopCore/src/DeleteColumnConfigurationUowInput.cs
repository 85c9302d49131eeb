namespace Welvidex.Opentree.Desktop.Core
{
    using System;
    using System.Threading;
    using Welvidex.Opentree.Application;

    /// <summary>Input containing values required to create DeleteColumnConfiguration unit of work instance.</summary>
    public class DeleteColumnConfigurationUowInput
    {
        /// <summary>An instance of data required to create DeleteColumnConfiguration unit of work.</summary>
        /// <param name="viewId">The unique identifier of the view.</param>
        /// <param name="columnConfiguration">The column configuration to be deleted.</param>
        /// <param name="connection">Service connectivity information that will be utilised during the unit of work.</param>
        /// <param name="cancellationToken">Token with which to request cancellation.</param>
        public DeleteColumnConfigurationUowInput(Guid viewId, ColumnConfigurationSummaryDto columnConfiguration, IClusterModel connection, CancellationToken cancellationToken)
        {
            // An empty view id is rejected with ArgumentNullException, not ArgumentException.
            if (viewId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(viewId));
            }

            this.ViewId = viewId;
            // The configuration summary is required here, unlike the create input where column
            // details may be null.
            this.ColumnConfiguration = columnConfiguration ?? throw new ArgumentNullException(nameof(columnConfiguration));
            this.Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            // The token is stored as given; a default token means the work cannot be cancelled.
            this.CancellationToken = cancellationToken;
        }

        /// <summary>Gets the unique identifier of the view.</summary>
        public Guid ViewId { get; }
        /// <summary>Gets the column configuration to be deleted.</summary>
        public ColumnConfigurationSummaryDto ColumnConfiguration { get; }
        /// <summary>Gets service connectivity information that will be utilised during the unit of work.</summary>
        public IClusterModel Connection { get; }
        /// <summary>Gets token with which to request cancellation.</summary>
        public CancellationToken CancellationToken { get; }
    }
}
