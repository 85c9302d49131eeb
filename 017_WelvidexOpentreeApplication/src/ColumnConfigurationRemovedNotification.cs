using System;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    ///     Represents a notification that a column configuration was removed.
    /// </summary>
    [Serializable]
    public class ColumnConfigurationRemovedNotification : INotification
    {
        /// <summary>
        ///     Holds the configuration id.
        /// </summary>
        public Guid ConfigurationId { get; set; }

        /// <inheritdoc/>
        public string Action => string.Empty;

        /// <inheritdoc/>
        public string Context => string.Empty;

        /// <inheritdoc/>
        public string UserDisplayName => string.Empty;
    }
}
