namespace Welvidex.Opentree.Application
{
    /// <summary>
    ///     Represents a request for navigation.
    /// </summary>
    public class RequestNavigationRequest
    {
        /// <summary>
        ///     The path to which the client is requesting navigation.
        /// </summary>
        public string Path { get; set; }
    }
}
