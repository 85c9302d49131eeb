using System;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    ///     Represents the base of all notifications pertaining to sets in views.
    /// </summary>
    /// <remarks>
    ///     This type is abstract to prevent direct instantiation. The desired notification should be used instead, where it is clear.
    /// </remarks>
    [Serializable]
    public abstract class ViewSetNotification : ViewNotification
    {
        /// <summary>
        ///     Holds the set Id pertaining to the specific domain.
        /// </summary>
        public long SetId { get; set; }
    }
}
