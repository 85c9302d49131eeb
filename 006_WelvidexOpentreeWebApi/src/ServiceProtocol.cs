namespace Welvidex.Opentree.WebApi
{
    /// <summary>
    /// Service protocol
    /// </summary>
    public enum ServiceProtocol
    {
        /// <summary>
        /// No Specified protocol
        /// </summary>
        None,

        /// <summary>
        /// Default protocol (used for connecting to Locator)
        /// </summary>
        Default,

        /// <summary>
        /// HTTP protocol
        /// </summary>
        Http,

        /// <summary>
        /// HTTPS protocol
        /// </summary>
        Https,

        /// <summary>
        /// The default protocol, which the service settings choose
        /// </summary>
        ExternalHttp = Default,

        /// <summary>
        /// HTTP, as localhost is reached
        /// </summary>
        LocalhostHttp = Http,

        /// <summary>
        /// HTTPS
        /// </summary>
        SecureHttp = Https
    }
}
