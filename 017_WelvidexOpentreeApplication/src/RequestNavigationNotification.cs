using ProtoBuf;
using System;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    ///     Represents a notification that a client is requesting navigation to a specific location.
    /// </summary>
    public class RequestNavigationNotification : INotification
    {
        /// <inheritdoc />
        public string Action => "Navigation Requested";

        /// <inheritdoc />
        public string Context => Path;

        /// <inheritdoc />
        public string UserDisplayName { get; set; }

        /// <summary>
        ///     Holds the path to which the client is requesting navigation.
        /// </summary>
        public string Path { get; set; }
    }
}
