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
        Https
    }
}
