namespace Welvidex.Opentree.Desktop.Core
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using Welvidex.Opentree.Application;

    /// <summary>Input containing values required to create CreateColumnConfiguration unit of work instance.</summary>
    public class CreateColumnConfigurationUowInput
    {
        /// <summary>An instance of data required to create CreateColumnConfiguration unit of work.</summary>
        /// <param name="viewId">The unique identifier of the view.</param>
        /// <param name="name">Human readable identity.</param>
        /// <param name="columns">Container columsn to be created.</param>
        /// <param name="sortColumnOrder">Columns that determine sorting order.</param>
        /// <param name="connection">Service connectivity information that will be utilised during the unit of work.</param>
        /// <param name="cancellationToken">Token with which to request cancellation.</param>
        public CreateColumnConfigurationUowInput(Guid viewId, string name,  List<ColumnDefinition> columns, SortColumnOrder sortColumnOrder, IClusterModel connection, CancellationToken cancellationToken)
        {
            // An empty view id is rejected with ArgumentNullException rather than
            // ArgumentException, so callers catching by type must expect that.
            if (viewId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(viewId));
            }

            this.ViewId = viewId;
            // Name, columns and sort order are not validated and stay settable after construction;
            // only view id, connection and token are fixed.
            this.Name = name;
            this.Columns = columns;
            this.SortOrder = sortColumnOrder;
            // Connection is required because every unit of work resolves its service address
            // through it.
            this.Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            this.CancellationToken = cancellationToken;
        }

        /// <summary>Gets the unique identifier for the view.</summary>
        public Guid ViewId { get; }
        /// <summary>Gets or sets human readable identity.</summary>
        public string Name { get; set; }
        /// <summary>Gets or sets container columsn to be created.</summary>
        public List<ColumnDefinition> Columns { get; set; }
        /// <summary>Gets or sets sort order of columns.</summary>
        public SortColumnOrder SortOrder { get; set; }
        /// <summary>Gets the service connectivity information that will be utilised during the unit of work.</summary>
        public IClusterModel Connection { get; }
        /// <summary>Gets token with which to request cancellation.</summary>
        public CancellationToken CancellationToken { get; }
    }
}
