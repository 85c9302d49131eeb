using System;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    ///     Represents the base of all notifications pertaining to views.
    /// </summary>
    /// <remarks>
    ///     This type is abstract to prevent direct instantiation. The desired notification should be used instead, where it is clear.
    /// </remarks>
    [Serializable]
    public abstract class ViewNotification : INotification
    {
        /// <inheritdoc />
        public string Action => string.Empty;

        /// <inheritdoc />
        public string Context => string.Empty;

        /// <inheritdoc />
        public string UserDisplayName => string.Empty;

        /// <summary>
        ///     Holds the instance Id pertaining to the specific domain.
        /// </summary>
        public long InstanceId { get; set; }

        /// <summary>
        ///     Holds the parent Id pertaining to the specific domain.
        /// </summary>
        public long ParentId { get; set; }

        /// <summary>
        ///     Holds the view Id referenced by the specific domain.
        /// </summary>
        public Guid ViewId { get; set; }
    }
}
