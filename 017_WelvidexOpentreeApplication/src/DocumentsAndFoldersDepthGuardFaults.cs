namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents exceptions occurring due to attempted to add a folder or document to a structure that would result in the platform exceeding the configured DepthGuard.
    /// </summary>
    public class InvalidDepthGuardFault
    {
        /// <summary>
        /// Optional detail text; it is null when no message is given.
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// The message is optional; passing nothing leaves Message null.
        /// </summary>
        public InvalidDepthGuardFault(string message = null)
        {
            this.Message = message;
        }
    }

    /// <summary>
    /// Represents exceptions occurring due to attempted to interrogate Configuration to determine whether the depth guard is set
    /// </summary>
    public class NoDepthGuardFault
    {
        /// <summary>
        /// Optional detail text; it is null when no message is given.
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// The message is optional; passing nothing leaves Message null.
        /// </summary>
        public NoDepthGuardFault(string message = null)
        {
            this.Message = message;
        }
    }
}
