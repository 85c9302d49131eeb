using System;
using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    ///     Represents a notification that a column configuration was updated.
    /// </summary>
    [Serializable]
    public class ColumnConfigurationUpdatedNotification : INotification
    {
        /// <summary>
        ///     Holds the configuration.
        /// </summary>
        public ColumnConfiguration Configuration { get; set; }

        /// <summary>
        ///     Holds the view id to which the configuration applies.
        /// </summary>
        public Guid ViewId { get; set; }

        /// <summary>
        ///     Gets or sets the list of the removed column defintions.
        /// </summary>
        public List<ColumnDefinition> RemovedColumns { get; set; } = new List<ColumnDefinition>();

        /// <summary>
        ///     Gets or sets the list of the added column defintions.
        /// </summary>
        public List<ColumnDefinition> AddedColumns { get; set; } = new List<ColumnDefinition>();

        /// <summary>
        ///     Gets or sets the column row values for the displayed columns.
        /// </summary>
        public List<RowItemDto> AddedColumnRowValues { get; set; } = new List<RowItemDto>();

        /// <inheritdoc/>
        public string Action => string.Empty;

        /// <inheritdoc/>
        public string Context => string.Empty;

        /// <inheritdoc/>
        public string UserDisplayName => string.Empty;
    }
}
